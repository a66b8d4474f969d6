/*
 * Chooses between two banner sources and two interstitial sources, and tracks which one is ready.
 * Initialize runs from Start. It sets up AdPlugin and the AdMob controller and subscribes to AdMob
 * interstitial events. ShowBanner alternates the visible banner. LoadInitializeAd starts a native
 * ad load, which falls back to an AdMob interstitial load when its JSON yields no item.
 * ShowInitializeAd then shows whichever interstitial has reached level 2, trying AdMob first.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AdManager : MonoBehaviour {
	public static AdManager Instance;

    public enum AdType {
        None = 0,
        Cauly = 1,
        Admob = 2
    };
    string nativeManagerName = "adPage";
    const int INTERSTITIALINTERVAL = 1;
    const string CAULY_AD_ID = "YOUR_CAULY_APP_CODE";
    const string MY_BANNERS_AD_UNIT_ID = "YOUR_ADMOB_BANNER_UNIT_ID";
    const string MY_INTERSTISIALS_AD_UNIT_ID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    
    
    float bannerYSize;

    int interstitialCount;
    public bool isCaulyLoaded;

    GoogleMobileAdBanner banner;

    /// <summary>
    /// Interstitial readiness: 0 means nothing pending, 1 means a load was requested, and 2 means
    /// loaded and showable. ShowInitializeAd acts only on 2.
    /// </summary>
    public int admobInterLevel = 0;
    public int nativeInterLevel = 0;
    public bool isNativeAd = false;
    //조정 플레이시 사용
    int admobCount = 0;
    int caulyCount = 0;
    int admobInterCount = 0;
    int caulyNativeCount = 0;

    /// <summary>
    /// Keeps only the first instance created while StartFlag.isStart is set, so Instance points to
    /// one object; any other copy destroys itself.
    /// </summary>
    void Awake() {
        if(Instance != null || !StartFlag.isStart) {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    // Use this for initialization
    void Start() {
        Initialize();
    }

    /// <summary>
    /// Only the live instance releases the plugin, so destroying a duplicate leaves the one in use
    /// untouched.
    /// </summary>
    void OnDestroy() {
        if(Instance == this) {
            AdPlugin.DestroyApp();
        }
    }

    void Initialize() {
        bannerYSize = 80;

        //Cauly Setting
        AdPlugin.InitializeAdMed(gameObject.name);
        // isCaulyLoaded stays false until BannerAdLoaded runs, so ShowBanner uses the AdMob banner
        // until then.
        AdPlugin.SetupBanner(CAULY_AD_ID, true, true);
        isCaulyLoaded = false;

        //Admob Setting
        SA_Singleton<AndroidAdMobController>.instance.Init(MY_BANNERS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.SetInterstisialsUnitID(MY_INTERSTISIALS_AD_UNIT_ID);
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLoaded +=  OnInterstisialsLoaded;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialOpened += OnInterstisialsOpen;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialClosed += OnInterstisialsClosed;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialFailedLoading += OnInterstitialFailedLoading;
        SA_Singleton<AndroidAdMobController>.instance.OnInterstitialLeftApplication += OnInterstitialLeftApplication;
        banner = SA_Singleton<AndroidAdMobController>.instance.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
        // The AdMob banner stays hidden after loading and appears only when ShowBanner picks it.
        banner.ShowOnLoad = false;
		isShowBanner = AdType.None;
    }

    #region Ad Callbacks
    void OnInterstisialsLoaded() {
        admobInterLevel = 2;
    }

    void OnInterstisialsOpen() {
        admobInterLevel = 0;
    }

    void OnInterstisialsClosed() {
        admobInterLevel = 0;
    }

    void OnInterstitialFailedLoading() {
		admobInterLevel = 0;
    }

    void OnInterstitialLeftApplication() {
    }

    #endregion

	
 
    public void BannerAdLoaded()
    {
        isCaulyLoaded = true;//배너가 로드되면 띄우게 하기.
    }

    public void BannerAdFailed()
    {
        Debug.Log("BannerAdFailed");
    }

    #region Native Inter Ad Callback
    /// <summary>
    /// A parsed item makes the native ad ready (2). If parsing fails, item is null, and an AdMob
    /// interstitial load is requested instead and marked level 1.
    /// </summary>
    public void NativeInterstitialAdLoaded(string str) {
        DataParser(str);
        nativeInterLevel = (item != null ? 2 : 0);
        if(nativeInterLevel == 0) {
            SA_Singleton<AndroidAdMobController>.instance.LoadInterstitialAd();
            admobInterLevel = 1;
        }
    }

    public void NativeInterstitialAdFailed() {
        nativeInterLevel = 0;
        AdPlugin.LoadNativeAd();
        nativeInterLevel = 1;
    }

    #endregion

    //테스트용
    public void TestM(string msg) {
        Debug.Log(msg);
    }

    #region Banner Managing
    /// <summary>
    /// Lowers the top edge of the object tagged UIAnchor by bannerSize so the UI clears a
    /// top-anchored banner; passing 0 restores it. Nothing happens if no object has that tag.
    /// </summary>
    void AddMarzine(float bannerSize) {
        GameObject anchor = GameObject.FindGameObjectWithTag("UIAnchor");
        if (anchor == null) {
            return;
        }
        RectTransform anchorRect = anchor.transform as RectTransform;
        anchorRect.offsetMax = new Vector2(anchorRect.offsetMax.x, -bannerSize);
    }

    void AdmobBanner() {
        AdPlugin.HideBanner();
        banner.Show();
        admobCount++;

		isShowBanner = AdType.Admob;
    }

    void CaulyBanner() {
        banner.Hide();
        AdPlugin.ShowBanner();
        caulyCount++;
		isShowBanner = AdType.Cauly;
    }
    #endregion

	public AdType isShowBanner;

    public void BannerAddMarzine(bool isOpen = false) {
        AddMarzine((isOpen)? bannerYSize : 0f);
    }

    /// <summary>
    /// Alternates sources, starting with AdMob. With the AdPlugin banner loaded, counts 0/0 pick
    /// AdMob (1/0), then 1&gt;0 picks AdPlugin (1/1), then 1&gt;1 is false so AdMob is picked
    /// again. Until isCaulyLoaded is set, every call goes to AdMob.
    /// </summary>
    public void ShowBanner() {
        if(admobCount > caulyCount && isCaulyLoaded) {
            CaulyBanner();
        } else {
            AdmobBanner();
        }
    }

    public void HideBanner() {
		isShowBanner = AdType.None;
        banner.Hide();
        AdPlugin.HideBanner();
    }

    public void LoadInitializeAd() {
        AdPlugin.LoadNativeAd();
        nativeInterLevel = 1;
    }



    /// <summary>
    /// With INTERSTITIALINTERVAL at 1, any count modulo 1 is 0, so every call reaches
    /// ShowInitializeAd.
    /// </summary>
    public void TermShowInitializeAd() {
        interstitialCount += 1;
        if(interstitialCount % INTERSTITIALINTERVAL != 0) {
            return;
        } else {
            ShowInitializeAd();
        }
    }



    /// <summary>
    /// Each branch drops its level to 0, so another load is needed before the next show. The
    /// interstitial count resets only when something is actually shown; if neither level is 2,
    /// nothing happens.
    /// </summary>
    public void ShowInitializeAd() {
        if(admobInterLevel == 2) {
            admobInterCount++;
            SA_Singleton<AndroidAdMobController>.instance.ShowInterstitialAd();
            admobInterLevel = 0;
            interstitialCount = 0;
        } else if(nativeInterLevel == 2) {
            caulyNativeCount++;

            GameObject adObject = PrefabProvider.Instance.InstancePrefab(nativeManagerName, null, "UIAnchor");
            NativeADManager adMgr = adObject.GetComponent<NativeADManager>();
            adMgr.ShowNativeAD(item.title, item.subtitle, item.icon, item.image, item.linkUrl);
            isNativeAd = true;
            nativeInterLevel = 0;
            interstitialCount = 0;
        }
    }
    NativeItem item;
    private class NativeItem {
        public string title;
        public string subtitle;
        public string icon;
        public string image;
        public string linkUrl;
    }
    /// <summary>
    /// Only the first entry of the ads array is read. Any exception, such as a missing key, an
    /// empty array or a non-string value, is caught and leaves item null.
    /// </summary>
    void DataParser(string data) {
        try {
            var parser = new System.Net.Json.JsonTextParser();
            var jsonObj = (System.Net.Json.JsonObjectCollection)parser.Parse(data);
            var ads = (System.Net.Json.JsonArrayCollection)jsonObj["ads"];
            var item = (System.Net.Json.JsonObjectCollection)ads[0];
            this.item = new NativeItem();
            this.item.title = (string)item["title"].GetValue();
            this.item.subtitle = (string)item["subtitle"].GetValue();
            this.item.icon = (string)item["icon"].GetValue();
            this.item.image = (string)item["image"].GetValue();
            this.item.linkUrl = (string)item["linkUrl"].GetValue();
        } catch {
            Debug.Log("parser error!");
            this.item = null;
        }
    }
}
