/*
 * Subscribes to the Google billing manager's static events and forwards each result to the
 * PurchaseMenu and IconBar singletons. A billing-supported result turns on IconBar's payment flag
 * and asks PurchaseMenu to fetch Android products, which leads to an inventory query. A successful
 * query turns every SKU into a SavePinkyProduct for the menu, then replays any purchases the
 * player already owns as a restore. Purchase results and failures are passed straight through.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Sits on the purchase menu's object and hands the billing plugin's events on to PurchaseMenu and IconBar.
/// </summary>
public class PurchaseMenuEventListeners : MonoBehaviour
{
	public void Awake()
	{
		GoogleIABManager.billingSupportedEvent += HandleBillingSupported;
		GoogleIABManager.billingNotSupportedEvent += HandleBillingNotSupported;
		GoogleIABManager.queryInventorySucceededEvent += HandleQueryInventorySucceeded;
		GoogleIABManager.queryInventoryFailedEvent += HandleQueryInventoryFailed;
		GoogleIABManager.purchaseSucceededEvent += HandlePurchaseSucceeded;
		GoogleIABManager.purchaseFailedEvent += HandlePurchaseFailed;
	}
	
	private void HandleBillingSupported()
	{
		IconBar.Instance.CanMakePayments = true;
		PurchaseMenu.Instance.GetAndroidProducts();
	}
	
	private void HandleBillingNotSupported(string error)
	{
		IconBar.Instance.CanMakePayments = false;
	}
	
	private void HandleQueryInventorySucceeded(List<GooglePurchase> purchases, List<GoogleSkuInfo> skus)
	{
		List<SavePinkyProduct> products = new List<SavePinkyProduct>();
		foreach(GoogleSkuInfo sku in skus)
		{
			// The Android productId is mapped to the menu's Apple-style ID, and sku.price is
			// passed for both price arguments.
			products.Add(new SavePinkyProduct(PurchaseMenu.Instance.GetAppleIDFromAndroid(sku.productId), sku.title, sku.description, sku.price, sku.price));
		}
		PurchaseMenu.Instance.SetProductList(products);
		
		// Owned purchases are restored quietly, then one dialog says so.
		if(purchases.Count == 0) return;
		
		// The flag is raised before replaying, so each SetPurchaseWasGood call below runs as part
		// of a restore, and SetRestoreCompleted runs only after the whole loop.
		PurchaseMenu.Instance.isRestoring = true;
		foreach(GooglePurchase purchase in purchases)
		{
			PurchaseMenu.Instance.SetPurchaseWasGood(purchase.productId);
		}
		PurchaseMenu.Instance.SetRestoreCompleted();
	}
	
	private void HandleQueryInventoryFailed(string error)
	{
		// Any failure of the inventory query is reported as a failed restore, since the query also
		// brings back owned purchases.
		PurchaseMenu.Instance.SetRestoreFailed(error);
	}
	
	private void HandlePurchaseSucceeded(GooglePurchase purchase)
	{
		PurchaseMenu.Instance.SetPurchaseWasGood(purchase.productId);
	}
	
	private void HandlePurchaseFailed(string error)
	{
		PurchaseMenu.Instance.SetPurchaseFailed(error);
	}
}
