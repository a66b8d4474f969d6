/*
 * A scene singleton that holds player options, loaded from PlayerPrefs on enable and written back
 * by SaveSetting. Each field uses its own key, with a default that applies when the key is absent.
 * Loading also pushes the language to Localization and a music level to MusicManager. Several
 * options are integers whose defaults are 0 or 1.
 */
using UnityEngine;

public class SettingData : MonoBehaviour {

	public int socialLogin;

	/// <summary>
	/// Assigned in Awake by the single surviving instance.
	/// </summary>
	public static SettingData Instance;
	
	public float musicVolume = 1;
	public float effectVolume = 1;
	public int vibration = 1;

	public int bloom = 0;

	/// <summary>
	/// Read by DCAudioControl to convert fade seconds into animation frames, for example 0.5
	/// seconds at 60 gives 30 frames.
	/// </summary>
	public int fps = 60;
	public string controlType = "drag";
	public int tipEnable = 1;
	public int vSyncEnable = 1;

	public string language = "english";
	public float sensitive = 0.5f;

	public int vsUseWhite = 0;
	public int vsUseGreen = 0;
	public int vsUseYellow = 0;
	public int vsUseBlue = 0;
	public int vsUseRed = 0;
	public int vsUsePurple = 0;
	public int vsUseLine = 0;
	public int vsUseRotate = 0;

	public int paddleSize = 1;

	/// <summary>
	/// Uses the same guard as AudioProvider: only the first instance created once StartFlag.isStart
	/// is set survives, and any other destroys its GameObject.
	/// </summary>
	void Awake(){
		if(Instance != null || !StartFlag.isStart){
			Destroy(gameObject);
		}
		else{
			Instance = this;
		}
	}
	
	/// <summary>
	/// Every field falls back to its declared default when its key has never been saved, so a first
	/// run behaves like the inspector defaults.
	/// </summary>
	public void LoadSetting()
	{
		// Used only when no language key is stored. Systems set to Korean default to "korean", and
		// all others to "english".
		bool isKorean = Application.systemLanguage == SystemLanguage.Korean;

		musicVolume = (PlayerPrefs.HasKey("musicVolume")) ? PlayerPrefs.GetFloat("musicVolume") : 1;
		effectVolume = (PlayerPrefs.HasKey("effectVolume")) ? PlayerPrefs.GetFloat("effectVolume") : 1;
		// Stored under the key "vibrarionEnable", which SaveSetting writes with the same string.
		// The two strings must stay identical, or the saved value is no longer found.
		vibration = (PlayerPrefs.HasKey("vibrarionEnable")) ? PlayerPrefs.GetInt("vibrarionEnable") : 1;
		paddleSize = (PlayerPrefs.HasKey("paddleSize")) ? PlayerPrefs.GetInt("paddleSize") : 1;

		fps = (PlayerPrefs.HasKey("fps")) ? PlayerPrefs.GetInt("fps") : 60;
		tipEnable = (PlayerPrefs.HasKey("tipEnable")) ? PlayerPrefs.GetInt("tipEnable") : 1;
		vSyncEnable = (PlayerPrefs.HasKey("vSyncEnable")) ? PlayerPrefs.GetInt("vSyncEnable") : 1;

		controlType = (PlayerPrefs.HasKey("controlType")) ? PlayerPrefs.GetString("controlType") : "drag";
		
		language = (PlayerPrefs.HasKey("language")) ? PlayerPrefs.GetString("language") : (isKorean) ? "korean" : "english";
		
		sensitive = (PlayerPrefs.HasKey("sensitive")) ? PlayerPrefs.GetFloat("sensitive") : 0.5f;

		socialLogin = (PlayerPrefs.HasKey("socialLogin")) ? PlayerPrefs.GetInt("socialLogin") : 0;

		bloom = (PlayerPrefs.HasKey("bloom")) ? PlayerPrefs.GetInt("bloom") : 0;


		vsUseWhite = (PlayerPrefs.HasKey("vsUseWhite")) ? PlayerPrefs.GetInt("vsUseWhite") : 0;
		vsUseGreen = (PlayerPrefs.HasKey("vsUseGreen")) ? PlayerPrefs.GetInt("vsUseGreen") : 0;
		vsUseYellow = (PlayerPrefs.HasKey("vsUseYellow")) ? PlayerPrefs.GetInt("vsUseYellow") : 0;
		vsUseBlue = (PlayerPrefs.HasKey("vsUseBlue")) ? PlayerPrefs.GetInt("vsUseBlue") : 0;
		vsUseRed = (PlayerPrefs.HasKey("vsUseRed")) ? PlayerPrefs.GetInt("vsUseRed") : 0;
		vsUsePurple = (PlayerPrefs.HasKey("vsUsePurple")) ? PlayerPrefs.GetInt("vsUsePurple") : 0;
		vsUseLine = (PlayerPrefs.HasKey("vsUseLine")) ? PlayerPrefs.GetInt("vsUseLine") : 0;
		vsUseRotate = (PlayerPrefs.HasKey("vsUseRotate")) ? PlayerPrefs.GetInt("vsUseRotate") : 0;

		// Copies the loaded language into the static Localization.language, so text picks it up
		// without reading this object.
		Localization.language = language;
		
		
		QualitySettings.vSyncCount = 1;
		
		Application.targetFrameRate = 60;
		
		// Music is either on or off here: any nonzero musicVolume passes 1, and zero passes 0.
		MusicManager.setVolume( (musicVolume == 0)? 0 : 1 , 0);
		Application.runInBackground = false;
		
	}
	
	/// <summary>
	/// Writes every field that LoadSetting reads, under the same keys. Changing a key in only one
	/// of the two methods loses that stored value.
	/// </summary>
	public void SaveSetting()
	{
		PlayerPrefs.SetFloat("musicVolume",musicVolume);
		PlayerPrefs.SetFloat("effectVolume",effectVolume);
		
		PlayerPrefs.SetInt("fps",fps);
		
		PlayerPrefs.SetInt("vibrarionEnable", vibration);

		PlayerPrefs.SetInt("paddleSize", paddleSize);
		
		PlayerPrefs.SetInt("tipEnable",tipEnable);
		
		PlayerPrefs.SetInt("vSyncEnable",vSyncEnable);
		
		PlayerPrefs.SetString("controlType",controlType);
		
		PlayerPrefs.SetString("language",language);
		
		PlayerPrefs.SetFloat("sensitive",sensitive);

		PlayerPrefs.SetInt("socialLogin", socialLogin);

		PlayerPrefs.SetInt("bloom",bloom);


		PlayerPrefs.SetInt("vsUseWhite",vsUseWhite);
		PlayerPrefs.SetInt("vsUseGreen",vsUseGreen);
		PlayerPrefs.SetInt("vsUseYellow",vsUseYellow);
		PlayerPrefs.SetInt("vsUseBlue",vsUseBlue);
		PlayerPrefs.SetInt("vsUseRed",vsUseRed);
		PlayerPrefs.SetInt("vsUsePurple",vsUsePurple);
		PlayerPrefs.SetInt("vsUseLine",vsUseLine);
		PlayerPrefs.SetInt("vsUseRotate",vsUseRotate);
	}
	
	/// <summary>
	/// Settings reload each time the object is enabled, after Awake has run.
	/// </summary>
	void OnEnable(){
		LoadSetting();
	}
}
