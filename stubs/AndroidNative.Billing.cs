// Stand-in for Stan's Android Native plugin, in-app billing part: a store that is never paid. Setup and the product
// list succeed, nothing is owned, a purchase fails as not paid, consuming fails unless the item is owned. Only a
// test marks an item owned (Inventory.AddPurchase). Answers arrive on the next frame, as the native ones do.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleProductTemplate
{
    public string SKU;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    /// <summary>
    /// OK, ERROR, ITEM_ALREADY_OWNED and ITEM_NOT_OWNED hold Google Play Billing's own codes for
    /// those answers. In that API code 1 means the user cancelled, while this stub names it
    /// NOT_PAID and gives it for every purchase that reaches the store.
    /// </summary>
    public const int OK = 0, NOT_PAID = 1, ERROR = 6, ITEM_ALREADY_OWNED = 7, ITEM_NOT_OWNED = 8;

    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;

    public bool isSuccess { get { return response == OK; } }

    public BillingResult(int response, string message, string sku)
    {
        this.response = response;
        this.message = message;
        purchase = new GooglePurchaseTemplate { SKU = sku };
    }
}

public class AndroidInventory
{
    public readonly List<GoogleProductTemplate> Products = new List<GoogleProductTemplate>();
    readonly HashSet<string> purchased = new HashSet<string>();

    public bool IsProductPurchased(string sku)
    {
        return purchased.Contains(sku);
    }

    // Test-only: the store reports sku as bought and not yet consumed.
    public void AddPurchase(string sku)
    {
        AddProduct(sku);
        purchased.Add(sku);
    }

    internal void AddProduct(string sku)
    {
        if (!Products.Exists(p => p.SKU == sku)) Products.Add(new GoogleProductTemplate { SKU = sku });
    }

    internal bool RemovePurchase(string sku)
    {
        return purchased.Remove(sku);
    }
}

public class AndroidInAppPurchaseManager : SA_Singleton<AndroidInAppPurchaseManager>
{
    public static Action<BillingResult> ActionBillingSetupFinished;
    public static Action<BillingResult> ActionRetrieveProducsFinished;
    public static Action<BillingResult> ActionProductPurchased;
    public static Action<BillingResult> ActionProductConsumed;

    public readonly AndroidInventory Inventory = new AndroidInventory();
    bool connected;

    public static AndroidInAppPurchaseManager Client { get { return instance; } }

    public void Connect()
    {
        NativeBridge.Later(() =>
        {
            connected = true;
            Answer(ActionBillingSetupFinished, new BillingResult(BillingResult.OK, "Setup successful.", ""));
        });
    }

    public void RetrieveProducDetails()
    {
        NativeBridge.Later(() => Answer(ActionRetrieveProducsFinished, connected
            ? new BillingResult(BillingResult.OK, Inventory.Products.Count + " products.", "")
            : NotConnected("")));
    }

    public void Purchase(string sku)
    {
        Inventory.AddProduct(sku);
        NativeBridge.Later(() =>
        {
            BillingResult result;
            if (!connected) result = NotConnected(sku);
            else if (Inventory.IsProductPurchased(sku)) result = new BillingResult(BillingResult.ITEM_ALREADY_OWNED, "Item already owned.", sku);
            else result = new BillingResult(BillingResult.NOT_PAID, "Not paid: no payment can be made here.", sku);
            Answer(ActionProductPurchased, result);
        });
    }

    public void Consume(string sku)
    {
        NativeBridge.Later(() =>
        {
            BillingResult result;
            if (!connected) result = NotConnected(sku);
            else if (Inventory.RemovePurchase(sku)) result = new BillingResult(BillingResult.OK, "Item consumed.", sku);
            else result = new BillingResult(BillingResult.ITEM_NOT_OWNED, "Item not owned.", sku);
            Answer(ActionProductConsumed, result);
        });
    }

    static BillingResult NotConnected(string sku)
    {
        return new BillingResult(BillingResult.ERROR, "Billing is not set up.", sku);
    }

    static void Answer(Action<BillingResult> handlers, BillingResult result)
    {
        Debug.Log("Billing: " + result.response + " " + result.message + " " + result.purchase.SKU);
        if (handlers != null) handlers(result);
    }
}
