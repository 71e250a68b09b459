/*
 * Runs Google Play purchases through OpenIAB. Start maps each SKU and initialises billing.
 * PurchaseItem records the SKU and an optional callback, and a successful purchase triggers an
 * inventory query for that SKU. When the query succeeds, the purchase is consumed and the
 * callback's PurchaseSuccessful is invoked. The state lives in static fields so that the static
 * event handlers share it, and only one pending SKU is tracked at a time.
 */
using System;
using System.Collections.Generic;
namespace TorlaRa{
	using UnityEngine;
	using OnePF;


	public class AndroidInAppPurchases : MonoBehaviour {
		
		
		
		
		public string[] SKUs;
		public string googlePublicKey;
		/// <summary>
		/// Filled only by a successful inventory query. Until then, consuming does nothing.
		/// </summary>
		private static Inventory _inventory = null;
		
		private static string mCurrentPurchasedItem;
		
		private static IinAppPurchaseEvents callbackObj;
		
		
		#region Events sub/unsubscribe handling
		
		/// <summary>
		/// Removing each handler before adding it keeps a re-enabled component from subscribing
		/// twice. Removing a handler that isn't subscribed has no effect.
		/// </summary>
		private void OnEnable() {

			Debug.Log ("InAppPurchases::Removing Events..");
			// Remove all Billing events
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;


			OpenIABEventManager.billingSupportedEvent += billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent += billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent += purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent += purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;

			
			Debug.Log ("InAppPurchases::Adding Events..");
		}
		
		private void OnDisable() {
			// Remove all Billing events
			OpenIABEventManager.billingSupportedEvent -= billingSupportedEvent;
			OpenIABEventManager.billingNotSupportedEvent -= billingNotSupportedEvent;
			OpenIABEventManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
			OpenIABEventManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
			OpenIABEventManager.purchaseSucceededEvent -= purchaseSucceededEvent;
			OpenIABEventManager.purchaseFailedEvent -= purchaseFailedEvent;
			OpenIABEventManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
			OpenIABEventManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;


			Debug.Log ("InAppPurchases::Removing Events..");
		}
		
		#endregion
		
		
		void Start() {




			// Map Sku's to the Market
			for (int i =0; i < SKUs.Length; i++) {
						// Each SKU is mapped to the same id in the Google store.
						OpenIAB.mapSku (SKUs [i], OpenIAB_Android.STORE_GOOGLE, SKUs [i]);
				}

			// Uses a 20 s inventory timeout and a 10 s discovery timeout, with no inventory check
			// at init. Only known stores are verified, using the Google public key, and the
			// installing store is tried first, then the best fit.
			var options = new Options();
			options.checkInventoryTimeoutMs = 20000;
			options.discoveryTimeoutMs = 10000;
			options.checkInventory = false;
			options.verifyMode = OptionsVerifyMode.VERIFY_ONLY_KNOWN;
			options.storeKeys = new Dictionary<string, string> {
				{ OpenIAB_Android.STORE_GOOGLE, googlePublicKey }
			};

			options.storeSearchStrategy = SearchStrategy.INSTALLER_THEN_BEST_FIT;
			
			OpenIAB.init(options);

		}

		static void QueryInventory(string sku)
		{
			Debug.Log ("InAppPurchases::QueryInventory");
			OpenIAB.queryInventory(new string[] { sku});

		}
		/**
* Start Purchse request
* @Param String sku
*/
		public static void PurchaseItem(string sku,MonoBehaviour context) {
			Debug.Log ("InAppPurchases::PurchaseItem");

			if(context!=null)
			{
				// A context that doesn't implement IinAppPurchaseEvents makes callbackObj null. A
				// null context keeps the previous callback.
				callbackObj = context as IinAppPurchaseEvents;
			}
				
			
			// A second purchase started before the first finishes overwrites this SKU.
			mCurrentPurchasedItem = sku;
			OpenIAB.purchaseProduct(sku);
		}

		/**
* Consume Purchase
* @Param string sku
*/
		static void mConsumeProduct(string sku)
		{
			// Consumes only if the inventory holds a purchase for the SKU. The callback runs right
			// after the consume request, without waiting for consumePurchaseSucceededEvent.
			if(_inventory!=null)
				if(_inventory.HasPurchase(sku))
				{
					OpenIAB.consumeProduct(_inventory.GetPurchase(sku));
					Debug.Log ("InAppPurchases::consumeProduct");

					if(callbackObj!=null)
					{
							callbackObj.PurchaseSuccessful(sku);
							Debug.Log ("InAppPurchases::callbackObj.PurchaseSuccessful");
					}
				}
		}
		

		// Billing supported
		void billingSupportedEvent() {
		}
		void billingNotSupportedEvent(string error) {
			Debug.Log ("Billing not Supported. With Error::" + error);

		}
		
		// Querying Item succeeded
		static void queryInventorySucceededEvent(Inventory inventory) {

			// A null inventory is ignored, and the previous _inventory is kept.
			if (inventory!=null)
			{
					_inventory = inventory;
					mConsumeProduct(mCurrentPurchasedItem);		
			}
			
		}
		// Query Item Failed
		void queryInventoryFailedEvent(string error) {
			Debug.Log("queryInventoryFailedEvent Failed. With Error::" + error);
		}

		// Billing succeeded
		static void purchaseSucceededEvent( Purchase purchase){
			// Ignores the purchase argument and queries by the recorded SKU instead.
			QueryInventory(mCurrentPurchasedItem);
		}

		// Billing failed
		void purchaseFailedEvent(int errorCode, string errorMessage) {
			Debug.Log ("purchaseFailedEvent Failed. With Error::" + errorMessage);
		}

		void consumePurchaseSucceededEvent(Purchase purchase) {

		}

		void consumePurchaseFailedEvent(string error) {

			Debug.Log ("consumePurchaseFailedEvent Failed. With Error::" + error);
		}
	}
}
