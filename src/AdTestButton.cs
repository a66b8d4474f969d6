/*
 * Draws a debug column of IMGUI buttons that call AdManager and UnityAdsHelper directly, plus
 * labels showing AdManager's banner and interstitial state. It relies on AdManager.Instance
 * already existing. Start also keeps the screen from sleeping while testing.
 */
using UnityEngine;

public class AdTestButton : MonoBehaviour {

    Rect rect = new Rect();

	// Use this for initialization
	void Start () {
        Debug.Log("AdTestButton Start");
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

    /// <summary>
    /// OnGUI can run several times per frame, so the layout is rebuilt from the screen size on each
    /// call. Each row is 30% of the screen width and a fifteenth of its height, and sits row height
    /// plus 10 pixels below the previous one. On a screen 1920 pixels high, the first row starts at
    /// 192 and is 128 tall, so the second starts at 330.
    /// </summary>
    void OnGUI() {
        rect.x = 20;
        rect.y = Screen.height / 10;
        rect.width = Screen.width * 0.3f;
        rect.height = Screen.height*0.1f*2/3;


        if (GUI.Button(rect, "Show")) {
            AdManager.Instance.ShowBanner();
        }
        rect.y = rect.y + rect.height + 10;


        if (GUI.Button(rect, "hide")) {
            AdManager.Instance.HideBanner();
        }
        rect.y = rect.y + rect.height + 10;


        if (GUI.Button(rect, "Load InterstitialAd")) {
            AdManager.Instance.LoadInitializeAd();
        }
        rect.y = rect.y + rect.height + 10;


        if (GUI.Button(rect, "Show InterstitialAd")) {
            AdManager.Instance.ShowInitializeAd();
        }
        rect.y = rect.y + rect.height + 10;

        if (GUI.Button(rect, "read UnityAd")) {
            Debug.Log(UnityAdsHelper.isReady("reward"));
        }
        rect.y = rect.y + rect.height + 10;


        if (GUI.Button(rect, "show UnityAd")) {
            UnityAdsHelper.ShowAd("reward",true);
        }
        rect.y = rect.y + rect.height + 10;


        // Instantiates the same adPage prefab that ShowInitializeAd uses, without filling in any
        // ad data.
        if (GUI.Button(rect, "show UnityAd")) {
			PrefabProvider.Instance.InstancePrefab("adPage", null, "UIAnchor");
        }
        rect.y = rect.y + rect.height + 10;
        GUI.Label(rect, "isShowBannerType : " + AdManager.Instance.isShowBanner);
        rect.y = rect.y + rect.height + 10;
        GUI.Label(rect, "isCaulyLoaded : " + AdManager.Instance.isCaulyLoaded);
        rect.y = rect.y + rect.height + 10;
        GUI.Label(rect, "AdManager.InstanceobInterLevel : " + AdManager.Instance.admobInterLevel);
        rect.y = rect.y + rect.height + 10;
        GUI.Label(rect, "nativeInterLevel : " + AdManager.Instance.nativeInterLevel);
    }

    /// <summary>
    /// Builds an ads array of ten objects, serializes it, parses it back and logs each entry's
    /// first field. This is the same JsonTextParser round trip and the same ads shape that
    /// AdManager.DataParser reads.
    /// </summary>
    void TestParse(){
        System.Net.Json.JsonArrayCollection arr = new System.Net.Json.JsonArrayCollection();

        for (int i = 0; i < 10; i++) {
            System.Net.Json.JsonObjectCollection item = new System.Net.Json.JsonObjectCollection();
            item.Add(new System.Net.Json.JsonStringValue("first", "첫번째"));
            item.Add(new System.Net.Json.JsonStringValue("second", "두번째"));
            item.Add(new System.Net.Json.JsonStringValue("count", "array_count -> " + i));
            arr.Add(item);
        }

        System.Net.Json.JsonObjectCollection jsonMsg = new System.Net.Json.JsonObjectCollection();
        jsonMsg.Add(new System.Net.Json.JsonArrayCollection("ads", arr));
        string strResponse=jsonMsg.ToString();
        Debug.Log("strResponse:"+strResponse);
        System.Net.Json.JsonTextParser parser = new System.Net.Json.JsonTextParser();
        System.Net.Json.JsonObjectCollection jsonObj = (System.Net.Json.JsonObjectCollection)parser.Parse(strResponse);
        System.Net.Json.JsonArrayCollection ads = (System.Net.Json.JsonArrayCollection)jsonObj["ads"];

        for (int i = 0; i < ads.Count; i++){
            System.Net.Json.JsonObjectCollection item = (System.Net.Json.JsonObjectCollection)ads[i];
            Debug.Log("first : " + item["first"].GetValue());  
        }
    }
}
