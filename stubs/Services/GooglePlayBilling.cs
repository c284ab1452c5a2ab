// Stands in for Prime31's Google Play billing plug-in (GoogleIAB, GoogleIABManager, GooglePurchase).
// There is no store here: a purchase charges nothing and answers unpaid.
using System;
using UnityEngine;

public class GooglePurchase
{
    public string productId;
}

public static class GoogleIABManager
{
    public static event Action<GooglePurchase> purchaseSucceededEvent;
    public static event Action<GooglePurchase> consumePurchaseSucceededEvent;

    // The one way a paid purchase is reported: only a test calls this, never the game or the example.
    public static void ReportPaidPurchaseForTest(string productId)
    {
        purchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
    }

    internal static void Consumed(string productId)
    {
        consumePurchaseSucceededEvent?.Invoke(new GooglePurchase { productId = productId });
    }
}

public static class GoogleIAB
{
    public static void init(string publicKey) { }

    public static void purchaseProduct(string sku)
    {
        Debug.Log("billing: " + sku + " not bought, there is no store here (unpaid)");
    }

    public static void consumeProduct(string sku)
    {
        GoogleIABManager.Consumed(sku);
    }
}
