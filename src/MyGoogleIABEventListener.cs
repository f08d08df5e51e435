/*
 * Relays Google billing events to the PaymentManager on the same GameObject, subscribing in
 * OnEnable and unsubscribing in OnDisable. Handlers record billing support, hide or show the wait
 * and error dialogs, and credit purchases through ConsumeEmerald with the purchase JSON and
 * signature. Inventory results credit items only when the Android purchase mode is ERROR or
 * RECOVER. A startup or recovery query therefore credits owned purchases, while a normal buy is
 * credited by the purchase-succeeded handler.
 */
using UnityEngine;

using System.Collections.Generic;

using Newtonsoft.Json.Linq;

public class MyGoogleIABEventListener : MonoBehaviour
{
	void OnEnable() {
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	
	
	/// <summary>
	/// Removing the same handlers stops the static GoogleIABManager events from calling into this
	/// component once it is disabled.
	/// </summary>
	void OnDisable() {
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent -= queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}
	
	
	void billingSupportedEvent() {
		GetComponent<PaymentManager>()._billingOK = true;		
	}
	
	void billingNotSupportedEvent( string error ) {
		GetComponent<PaymentManager>()._billingOK = false;
	}
	
	void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ) {
		GetComponent<PaymentManager>()._dialogWait.SetActive(false);
		
		// NORMAL is 0, ERROR 1 and RECOVER 2, so this passes for ERROR, which PaymentManager.Start
		// sets before its inventory query, and for RECOVER, set after an already-owned failure.
		if (GetComponent<PaymentManager>()._android_purchase_mode > (int)PaymentManager.purchase_mode.NORMAL) {
		if (purchases.Count > 0) {
			foreach(GooglePurchase purchase in purchases) {
				if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased) {
					// The product id is mapped back to its index in the product list, or to -1
					// when it is not listed.
					int productNo = GetComponent<PaymentManager>().GetProductNumnber(purchase.productId);
					GetComponent<PaymentManager>().ConsumeEmerald(productNo, purchase.originalJson, purchase.signature);
				}
			}
		}
		}
	}
	
	void queryInventoryFailedEvent( string error ) {
		// A failed query hides both dialogs and shows nothing when the mode is above 0, the NORMAL
		// value.
		if (GetComponent<PaymentManager>()._android_purchase_mode > 0) {
			GetComponent<PaymentManager>()._dialogWait.SetActive(false);		
			GetComponent<PaymentManager>()._dialogError.SetActive(false);
		}
	}
	
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ) {
	}
	
	void purchaseSucceededEvent( GooglePurchase purchase ) {
		GetComponent<PaymentManager>()._dialogWait.SetActive(false);		

		int productNo = GetComponent<PaymentManager>().GetProductNumnber(purchase.productId);
		GetComponent<PaymentManager>().ConsumeEmerald(productNo, purchase.originalJson, purchase.signature);
	}
	
	void purchaseFailedEvent( string error, int response ) {
		GetComponent<PaymentManager>()._dialogWait.SetActive(false);
		
		// The error is matched by substring. RECOVER mode plus a new inventory query with an empty
		// id array lets the query handler credit the item already owned.
		if (error.Contains("response: 7:Item Already Owned")) {
			// リトライ待ちの可能性があるので、再度purchaseを起動して
			// 復帰できるようにする
			string[] test = {};
			GetComponent<PaymentManager>()._android_purchase_mode = (int)PaymentManager.purchase_mode.RECOVER;
			GoogleIAB.queryInventory(test);
		} else if (error.Contains("User cancel")) {
			FiveRocksUnity.PlacementManager.Show("PurchaseCanceled");
		} else {
			GetComponent<PaymentManager>()._dialogError.SetActive(true);
		}
	}
	
	/// <summary>
	/// After consumption, the order id is posted to the shop check endpoint with an empty response
	/// callback. The wait dialog is hidden right after the request call.
	/// </summary>
	void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		JObject sendData = new JObject();
		sendData["order_id"] = purchase.orderId;
		MonoAutoSingleton<WebApiManager>.Instance.Request(
			"/shop/buy_emerald_check", sendData, (JToken res) => {
			}
		);
		GetComponent<PaymentManager>()._dialogWait.SetActive(false);				
	}
	
	void consumePurchaseFailedEvent( string error ) {
		GetComponent<PaymentManager>()._dialogWait.SetActive(false);
		GetComponent<PaymentManager>()._dialogError.SetActive(true);		
	}
}
