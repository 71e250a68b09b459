// Stand-in for the OnePF OpenIAB billing plug-in (a billing service): no store is reached. It
// answers unpaid, so every purchase fails; only a test's own call sets storePays, and then a purchase
// is owned until it is consumed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace OnePF
{
	public enum OptionsVerifyMode { VERIFY_ONLY_KNOWN }

	public enum SearchStrategy { INSTALLER_THEN_BEST_FIT }

	public class Options
	{
		public int checkInventoryTimeoutMs, discoveryTimeoutMs;
		public bool checkInventory;
		public OptionsVerifyMode verifyMode;
		public Dictionary<string, string> storeKeys;
		public SearchStrategy storeSearchStrategy;
	}

	public class Purchase
	{
		public string Sku;
	}

	public class Inventory
	{
		internal List<Purchase> purchases = new List<Purchase> ();
		public bool HasPurchase (string sku) { return purchases.Any (p => p.Sku == sku); }
		public Purchase GetPurchase (string sku) { return purchases.FirstOrDefault (p => p.Sku == sku); }
	}

	public static class OpenIAB_Android
	{
		public const string STORE_GOOGLE = "com.google.play";
	}

	public static class OpenIABEventManager
	{
		public static Action billingSupportedEvent;
		public static Action<string> billingNotSupportedEvent, queryInventoryFailedEvent, consumePurchaseFailedEvent;
		public static Action<Inventory> queryInventorySucceededEvent;
		public static Action<Purchase> purchaseSucceededEvent, consumePurchaseSucceededEvent;
		public static Action<int, string> purchaseFailedEvent;
	}

	public static class OpenIAB
	{
		/// <summary>False: the store answers unpaid. Only a test sets it.</summary>
		public static bool storePays;
		static Dictionary<string, string> mapped = new Dictionary<string, string> ();
		static List<Purchase> owned = new List<Purchase> ();

		/// <summary>
		/// In this stub the store name is ignored and one mapping serves every store; OpenIAB keeps
		/// its mapping per store.
		/// </summary>
		public static void mapSku (string sku, string storeName, string storeSku) { mapped [sku] = storeSku; }

		/// <summary>
		/// The options are ignored here, and billing is reported as supported at once.
		/// </summary>
		public static void init (Options options) { OpenIABEventManager.billingSupportedEvent?.Invoke (); }

		public static void purchaseProduct (string sku)
		{
			if (!storePays || !mapped.ContainsKey (sku)) {
				OpenIABEventManager.purchaseFailedEvent?.Invoke (1, "unpaid: " + sku);
				return;
			}
			var purchase = new Purchase { Sku = sku };
			owned.Add (purchase);
			OpenIABEventManager.purchaseSucceededEvent?.Invoke (purchase);
		}

		public static void queryInventory (string[] skus)
		{
			var inventory = new Inventory ();
			inventory.purchases.AddRange (owned.Where (p => skus.Contains (p.Sku)));
			OpenIABEventManager.queryInventorySucceededEvent?.Invoke (inventory);
		}

		public static void consumeProduct (Purchase purchase)
		{
			if (owned.Remove (purchase))
				OpenIABEventManager.consumePurchaseSucceededEvent?.Invoke (purchase);
			else
				OpenIABEventManager.consumePurchaseFailedEvent?.Invoke ("not owned: " + purchase.Sku);
		}
	}
}
