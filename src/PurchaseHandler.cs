/*
 * Runs one in-app purchase for a single SKU and reports the result through purchaseComplete. It
 * passes 0 when both purchase and consume succeed, -1 when the purchase fails, and -2 when the
 * consume fails. NewPurchaseHandler creates it on its own GameObject, and PurchaseItem starts it.
 * The object destroys itself after reporting.
 */
using UnityEngine;

public class PurchaseHandler : MonoBehaviour {
    public string itemID;
    public System.Action<int> purchaseComplete; //0 = in game, -1 = google, -2 = server

    public void PurchaseItem() {
        AndroidInAppPurchaseManager.ActionProductPurchased += OnProductPurchased;
        AndroidInAppPurchaseManager.Client.Purchase(itemID);
    }

    int ttlRepeat =1;
    void OnProductPurchased(BillingResult result) {
        // The purchase events are static and shared, so results for other SKUs are ignored. This
        // handler stays subscribed until a result for its own SKU arrives.
        if(result.purchase.SKU != itemID)
            return;


        AndroidInAppPurchaseManager.ActionProductPurchased -= OnProductPurchased;

        if(result.isSuccess) {
            // Shows waitingMsg before consuming, so the user waits while the item is consumed.
            GameObjectProvider.Instance.StartupObject("waitingMsg", null);
            ConsumeItem();
        } else {
            AndroidMessage.Create("Product Purchase Failed", result.response.ToString() + " " + result.message);
            purchaseComplete(-1);
            KillThis(); //-> 구매실패시도
        }
    }

    public void ConsumeItem() {
        AndroidInAppPurchaseManager.ActionProductConsumed += OnProductConsumed;
        AndroidInAppPurchaseManager.Client.Consume(itemID);
    }
    void OnProductConsumed(BillingResult result) {
        if(result.purchase.SKU != itemID)
            return;


        AndroidInAppPurchaseManager.ActionProductConsumed -= OnProductConsumed;

        if(result.isSuccess) {
            purchaseComplete(0);
            KillThis();
        } else {
            AndroidMessage.Create("Product Recieve Failed", result.response.ToString() + " " + result.message);
            purchaseComplete(-2);
            KillThis(); // -> 상품수령실패
        }
    }

    public static PurchaseHandler NewPurchaseHandler(string _itemID, System.Action<int> _purchaseComplete) {
        GameObject obj =  new GameObject("PurchaseHandler");
        PurchaseHandler ph = obj.AddComponent<PurchaseHandler>();
        ph.itemID = _itemID;
        ph.purchaseComplete = _purchaseComplete;
        return ph;
    }

    void KillThis(){
        Destroy(this.gameObject);
    }

}
