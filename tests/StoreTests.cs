/*
 * Checks coins kept in PlayerPrefs and the purchase flow. Store registers an AndroidInAppPurchases
 * object with one SKU, runs a frame and returns a Shop listener. OpenIAB.storePays decides whether
 * a purchase is paid.
 */
using System.Collections.Generic;
using OnePF;
using TorlaRa;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	/// <summary>
	/// Records each SKU reported as bought, in order, so a test can check that it was reported
	/// exactly once.
	/// </summary>
	class Shop : MonoBehaviour, IinAppPurchaseEvents
	{
		public List<string> bought = new List<string> ();
		public void PurchaseSuccessful (string sku) { bought.Add (sku); }
	}

	static Shop Store ()
	{
		new GameObject ("Store").AddComponent<AndroidInAppPurchases> ().SKUs = new[] { "coins_500" };
		Engine.Frame ();
		return new GameObject ("Shop").AddComponent<Shop> ();
	}

	[Fact]
	public void CoinsAreAddedDeductedDownToZeroAndReloadedOnRead ()
	{
		PlayerPrefs.SetInt ("Coins", 10);
		Assert.Equal (10, Currency.GetCoinAmount ());
		// Adding 5 to 10 stores 15, and deducting 20 from 15 stores 0 rather than -5. Values
		// written straight to PlayerPrefs (7, then 30) are what the next read or update starts
		// from.
		Currency.UpdateCoins (5, false);
		Assert.Equal (15, PlayerPrefs.GetInt ("Coins"));
		Currency.UpdateCoins (20, true);
		Assert.Equal (0, PlayerPrefs.GetInt ("Coins"));
		PlayerPrefs.SetInt ("Coins", 7);
		Assert.Equal (7, Currency.GetCoinAmount ());
		PlayerPrefs.SetInt ("Coins", 30);
		Currency.UpdateCoins (5, false);
		Assert.Equal (35, PlayerPrefs.GetInt ("Coins"));
	}

	[Fact]
	public void UnpaidPurchaseLogsTheFailureAndTellsTheListenerNothing ()
	{
		var shop = Store ();
		string log = Log (() => AndroidInAppPurchases.PurchaseItem ("coins_500", shop));
		Assert.Contains ("purchaseFailedEvent Failed", log);
		Assert.Empty (shop.bought);
	}

	[Fact]
	public void PaidPurchaseIsQueriedConsumedAndReportedOnce ()
	{
		var shop = Store ();
		// storePays is static, so it is reset in finally, leaving later purchases unpaid as the
		// unpaid test expects.
		OpenIAB.storePays = true;
		try {
			string log = Log (() => AndroidInAppPurchases.PurchaseItem ("coins_500", shop));
			Assert.Contains ("InAppPurchases::QueryInventory", log);
			Assert.Contains ("InAppPurchases::consumeProduct", log);
			Assert.Equal (new[] { "coins_500" }, shop.bought);
		} finally {
			OpenIAB.storePays = false;
		}
	}
}
