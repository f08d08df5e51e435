// Stand-in for Prime31's Google IAB plugin (GoogleIAB, GoogleIABManager): billing is supported, no product is owned, and a purchase is answered unpaid.
using System;
using System.Collections.Generic;

public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string orderId;
	public string productId;
	public string originalJson;
	public string signature;
	public GooglePurchaseState purchaseState;
}

public class GoogleSkuInfo
{
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<string, string> purchaseCompleteAwaitingVerificationEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string, int> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }

	internal static void QueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(purchases, skus);
	}

	internal static void PurchaseFailed(string error, int response) { if (purchaseFailedEvent != null) purchaseFailedEvent(error, response); }
}

public static class GoogleIAB
{
	/// <summary>Google Play's response code for a general error.</summary>
	const int BillingResponseError = 6;

	public static string PublicKey { get; private set; }
	public static bool LoggingEnabled { get; private set; }
	public static bool AutoVerifySignatures { get; private set; }

	public static void init(string publicKey)
	{
		PublicKey = publicKey;
		// Billing is reported as supported inside this call, whereas Prime31's plugin raises the
		// event later, once Google Play answers.
		GoogleIABManager.BillingSupported();
	}

	public static void enableLogging(bool shouldEnable) { LoggingEnabled = shouldEnable; }
	public static void setAutoVerifySignatures(bool shouldVerify) { AutoVerifySignatures = shouldVerify; }

	/// <summary>Nothing is owned, so the inventory is empty.</summary>
	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(), new List<GoogleSkuInfo>());
	}

	public static void purchaseProduct(string sku)
	{
		// Every purchase fails with code 6 and no Google Play purchase screen appears, unlike the
		// real plugin.
		GoogleIABManager.PurchaseFailed("Purchase not paid: " + sku, BillingResponseError);
	}
}
