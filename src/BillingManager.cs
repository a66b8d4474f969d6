/*
 * Connects to Google Play billing once at startup. After the product list arrives, it marks gold
 * items that were already purchased and tells the user how many there are. Only one instance
 * survives, and only when StartFlag.isStart is set.
 */
using UnityEngine;

public class BillingManager : MonoBehaviour {
    public static BillingManager Instance = null;
    static bool _isInited = false;
    public static bool isInited {
        get { return _isInited; }
    }

    void Awake() {
        if(Instance != null || !StartFlag.isStart) {
            Destroy(gameObject);
            return;
        }
        Instance = this;

    }

    void Start() {

        InitBilling();
    }

    void InitBilling() {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished += OnBillingConnected;
        AndroidInAppPurchaseManager.Client.Connect();
    }

    /// <summary>
    /// Each handler unsubscribes itself first, so it runs once per Connect. Product retrieval is
    /// requested only after a successful setup.
    /// </summary>
    static void OnBillingConnected(BillingResult result) {
        AndroidInAppPurchaseManager.ActionBillingSetupFinished -= OnBillingConnected;
        if(result.isSuccess) {
            AndroidInAppPurchaseManager.Client.RetrieveProducDetails();
            AndroidInAppPurchaseManager.ActionRetrieveProducsFinished += OnRetrieveProductsFinised;
        }
    }

    static void OnRetrieveProductsFinised(BillingResult result) {
        AndroidInAppPurchaseManager.ActionRetrieveProducsFinished -= OnRetrieveProductsFinised;
        if(result.isSuccess) {
            _isInited = true;
			int cnt = 0;
            // Each product still reported as purchased gets its gold item state set to -1 and is
            // counted for the message.
            foreach(GoogleProductTemplate p in AndroidInAppPurchaseManager.Client.Inventory.Products) {
                if(AndroidInAppPurchaseManager.Client.Inventory.IsProductPurchased(p.SKU)) {
                    DataClass.Instance.appData.GetGoldItemById(p.SKU).state = -1;
					cnt++; 
                }
            }
			if(cnt > 0) {
				AndroidMessage.Create("Connection Responce", "You still did not receive the ( " + cnt + " )item in the store.");
			}
        

        }
    }

}
