// Stand-in for OnePF's OpenIAB plugin: billing is supported, the inventory is empty, and a purchase is answered unpaid. Built into src/Game.csproj, as its Options uses the game's OnePF.OptionsVerifyMode.
using System;
using System.Collections.Generic;

namespace OnePF
{
	public class Options
	{
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys = new Dictionary<string, string>();
	}

	public class Purchase
	{
		public string Sku;
		public string OriginalJson;
		public string Signature;

		public override string ToString() { return "Purchase " + Sku + " " + OriginalJson; }
	}

	public class Inventory
	{
		readonly List<Purchase> purchases = new List<Purchase>();

		public List<Purchase> GetAllPurchases() { return purchases; }

		public override string ToString() { return "Inventory: " + purchases.Count + " purchases"; }
	}

	public static class OpenIABEventManager
	{
		public static event Action billingSupportedEvent;
		public static event Action<string> billingNotSupportedEvent;
		public static event Action<Inventory> queryInventorySucceededEvent;
		public static event Action<string> queryInventoryFailedEvent;
		public static event Action<Purchase> purchaseSucceededEvent;
		public static event Action<int, string> purchaseFailedEvent;
		public static event Action<Purchase> consumePurchaseSucceededEvent;
		public static event Action<string> consumePurchaseFailedEvent;

		internal static void BillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
		internal static void QueryInventorySucceeded(Inventory inventory) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(inventory); }
		internal static void PurchaseFailed(int errorCode, string error) { if (purchaseFailedEvent != null) purchaseFailedEvent(errorCode, error); }
	}

	public static class OpenIAB
	{
		/// <summary>OpenIAB's error code for a general billing error.</summary>
		const int BillingResponseError = 6;

		public static Options Options { get; private set; }
		public static bool DebugLogging { get; private set; }

		public static void enableDebugLogging(bool enabled) { DebugLogging = enabled; }

		public static void init(Options options)
		{
			Options = options;
			// Billing is reported as supported at once, inside this call, whereas OpenIAB answers
			// later from its connection to the store.
			OpenIABEventManager.BillingSupported();
		}

		public static void queryInventory()
		{
			OpenIABEventManager.QueryInventorySucceeded(new Inventory());
		}

		public static void purchaseProduct(string sku)
		{
			// Every purchase fails here with code 6 and no store is shown, whereas OpenIAB opens
			// the store's purchase flow.
			OpenIABEventManager.PurchaseFailed(BillingResponseError, "Purchase not paid: " + sku);
		}
	}
}
