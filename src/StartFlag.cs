/*
 * Builds the game's persistent managers once per run. Awake creates each one on a deactivated
 * DontDestroyOnLoad object and fills its fields from JSON files or with newly made assets and
 * child objects. Only after all of them are set up does it activate them, so every component's
 * Awake already sees its fields. The created list carries that order from Create to the final
 * activation loop. Objects that are only meant to be copied sit under a hidden holder so they
 * never run. Start then waits one frame before initializing the data, and the login callback
 * updates attendance and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

/// <summary>
/// The first scene's start object: sets isStart, creates the persistent objects from the data files in
/// StreamingAssets, and once they have run their Awake/Start initializes the data, checks attendance and
/// saves the user data. Art is blank placeholders; prefabs live under an inactive holder.
/// </summary>
public class StartFlag : MonoBehaviour {

	public static bool isStart = false;

	static readonly string[] soundNames = { "pop", "click", "click2", "col01", "col02", "item", "crash", "starPop", "newSeason", "levelUp" };
	static readonly string[] optionIconNames = { "opt-range", "opt-shake", "opt-arrow", "opt-wind", "opt-bullsEye" };

	Transform prefabRoot;
	List<GameObject> created = new List<GameObject>();

	/// <summary>
	/// A start object in a started game (the first scene loaded again) does nothing.
	/// </summary>
	void Awake() {
		// The DataClass check lets a later Awake rebuild everything when isStart is still set but
		// the data object no longer exists.
		if (isStart && DataClass.Instance != null) {
			Destroy(gameObject);
			return;
		}
		isStart = true;

		GameObject holder = new GameObject("Prefabs");
		// Children of this inactive holder stay inactive in the hierarchy, so their components
		// never run, but they can still be copied.
		holder.SetActive(false);
		DontDestroyOnLoad(holder);
		prefabRoot = holder.transform;

		DataClass dataClass = Create<DataClass>("DataClass");
		dataClass.appData = ReadData<AppData>("appData.json");
		dataClass.unicodeFont = new Font();

		Create<SettingData>("SettingData");

		AudioProvider audioProvider = Create<AudioProvider>("AudioProvider");
		// The audio array follows soundNames' order, and each clip is named after its sound.
		audioProvider.audioData = new DCAudioData[soundNames.Length];
		for (int i = 0; i < soundNames.Length; i++) {
			audioProvider.audioData[i] = new DCAudioData();
			audioProvider.audioData[i].name = soundNames[i];
			audioProvider.audioData[i].clip = new AudioClip();
			audioProvider.audioData[i].clip.name = soundNames[i];
		}

		SpriteProvider spriteProvider = Create<SpriteProvider>("SpriteProvider");
		spriteProvider.preparedSprite = new Sprite[optionIconNames.Length];
		for (int i = 0; i < optionIconNames.Length; i++) {
			spriteProvider.preparedSprite[i] = new Sprite();
			spriteProvider.preparedSprite[i].name = optionIconNames[i];
		}

		GameObjectProvider objectProvider = Create<GameObjectProvider>("GameObjectProvider");
		GameObject waitingMsg = NewChild(objectProvider.transform, "waitingMsg");
		waitingMsg.SetActive(false);
		// The object is registered before GameObjectProvider is activated, so the Collect in the
		// provider's Awake finds waitingMsg by id even though it is hidden.
		waitingMsg.AddComponent<DCObjectWithID>().objectID = "waitingMsg";
		NewText(waitingMsg.transform, "text", "...");

		PrefabProvider prefabProvider = Create<PrefabProvider>("PrefabProvider");
		// PrefabProvider matches these by object name: dlg, adPage and hitPtc.
		prefabProvider.prefabs = new GameObject[] { NewDialogue(), NewAdPage(), NewChild(prefabRoot, "hitPtc") };

		DCAchievementManager achievementManager = Create<DCAchievementManager>("DCAchievementManager");
		achievementManager.achieveEntity = ReadData<List<DCAchievementEntity>>("achievements.json");

		Create<PermissionManager>("PermissionManager");
		Create<ScoreBonusTimer>("ScoreBonusTimer").updateInterval = 1f;
		Create<ContinueBonusTimer>("ContinueBonusTimer").updateInterval = 1f;
		NewToaster();
		Create<AdManager>("AdManager");
		Create<BillingManager>("BillingManager");
		Create<GPAnalyticsManager>("GPAnalyticsManager");
		Create<SocialManager>("SocialManager");

		// Each items.json entry becomes an ItemOriginalData, and two of its JSON fields are used
		// directly here: unlockChampSeasons builds the unlock condition, and radius places
		// endPointAnchor on the x axis, so a radius of 0.5 puts it at (0.5, 0, 0).
		foreach (JObject entry in ReadData<JArray>("items.json")) {
			ItemOriginalData item = entry.ToObject<ItemOriginalData>();
			item.unlockCondition = NewUnlockCondition(entry["unlockChampSeasons"].ToObject<int[]>());
			item.itemSprite = new Sprite();
			item.itemSprite.name = item.id;
			item.showcasePrefab = NewChild(prefabRoot, item.id + "_showcase");
			item.playablePrefab = NewChild(prefabRoot, item.id);
			NewChild(item.playablePrefab.transform, "endPointAnchor").transform.localPosition = new Vector3((float)entry["radius"], 0, 0);
			// Each item also gets a loader object named item_ plus its id, which the final loop
			// activates like the other objects.
			Create<ItemOriginalDataLoader>("item_" + item.id).itemData = item;
		}

		// Activated in creation order once filled, so each Awake sees its fields.
		foreach (GameObject obj in created) {
			obj.SetActive(true);
		}
	}

	void Start() {
		StartCoroutine(InitAfterStart());
	}

	/// <summary>
	/// One frame later every created object has run its Start (DCAchievementManager takes its Instance there).
	/// Attendance is checked once sign-in answers, signed in or not, so its achievements can be reported.
	/// </summary>
	IEnumerator InitAfterStart() {
		yield return null;
		DataClass.Instance.InitData();
		GPLoginHandler.NewGPLoginHandler(isLogin => {
			DataClass.Instance.userData.UpdateAttendance();
			DataClass.Instance.SaveUserData();
		}).Login();
	}

	/// <summary>
	/// Locked until every listed Champion season (0-based) is cleared; no season means free.
	/// </summary>
	static UnlockCondition NewUnlockCondition(int[] champSeasons) {
		UnlockCondition cond = new UnlockCondition();
		cond.unlockCond = new List<UnlockConditionEntity>();
		foreach (int season in champSeasons) {
			UnlockConditionEntity entity = new UnlockConditionEntity();
			entity.unlockType = UnlockType.ChampSeasonClear;
			entity.unlockNum = season;
			cond.unlockCond.Add(entity);
		}
		cond.unlockCost = new DCCost();
		// For example, [] gives no conditions and cost free, while [0, 2] gives two
		// ChampSeasonClear entries with unlockNum 0 and 2 and cost notAvailable.
		cond.unlockCost.type = champSeasons.Length == 0 ? DCCostType.free : DCCostType.notAvailable;
		return cond;
	}

	static T ReadData<T>(string fileName) {
		// A missing file or invalid JSON throws here, which ends Awake before any object has been
		// activated.
		return JsonConvert.DeserializeObject<T>(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, fileName)));
	}

	/// <summary>
	/// A persistent object with the component, inactive until the end of Awake.
	/// </summary>
	T Create<T>(string name) where T : Component {
		GameObject obj = new GameObject(name);
		// The object is deactivated before AddComponent because adding a component to an active
		// object runs its Awake at once, before its fields are filled.
		obj.SetActive(false);
		DontDestroyOnLoad(obj);
		// The order of Create calls in Awake is the order in which the objects are later
		// activated.
		created.Add(obj);
		return obj.AddComponent<T>();
	}

	static GameObject NewChild(Transform parent, string name) {
		GameObject obj = new GameObject(name);
		obj.transform.SetParent(parent);
		return obj;
	}

	static Text NewText(Transform parent, string name, string text = "") {
		Text t = NewChild(parent, name).AddComponent<Text>();
		t.text = text;
		return t;
	}

	static Image NewImage(Transform parent, string name) {
		return NewChild(parent, name).AddComponent<Image>();
	}

	GameObject NewDialogue() {
		GameObject obj = NewChild(prefabRoot, "dlg");
		obj.AddComponent<Animator>();
		Dialogue dlg = obj.AddComponent<Dialogue>();
		dlg.titleText = NewText(obj.transform, "title");
		dlg.messageText = NewText(obj.transform, "message");
		dlg.iconImage = NewImage(obj.transform, "icon");
		dlg.yesBtn = NewChild(obj.transform, "yesBtn");
		dlg.yesBtn.AddComponent<Button>();
		dlg.yesText = NewText(dlg.yesBtn.transform, "text");
		dlg.noBtn = NewChild(obj.transform, "noBtn");
		dlg.noBtn.AddComponent<Button>();
		dlg.noText = NewText(dlg.noBtn.transform, "text");
		return obj;
	}

	GameObject NewAdPage() {
		GameObject obj = NewChild(prefabRoot, "adPage");
		NativeADManager page = obj.AddComponent<NativeADManager>();
		page.titleText = NewText(obj.transform, "title");
		page.subTitleText = NewText(obj.transform, "subTitle");
		page.iconImg = NewImage(obj.transform, "icon");
		page.mainImg = NewImage(obj.transform, "main");
		return obj;
	}

	void NewToaster() {
		GameObject msg = NewChild(prefabRoot, "msgSimple");
		msg.AddComponent<MsgSimpleText>().msgText = NewText(msg.transform, "text");

		// The toaster is built through Create, so it is activated with the others, while msgSimple
		// stays under the hidden holder as the template it receives.
		ToasterMessage toaster = Create<ToasterMessage>("ToasterMessage");
		toaster.storeAnchor = NewChild(toaster.transform, "store").transform;
		toaster.displayAnchor = NewChild(toaster.transform, "display").transform;
		toaster.simpleMsgObj = msg;
		toaster.anim = toaster.gameObject.AddComponent<Animator>();
	}
}
