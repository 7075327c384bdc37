// Stand-in for Prime31's Google billing plugin (an in-app billing service, not rebuilt): it answers
// unpaid. Only a test's own GoogleIAB.markPaid call makes a product buyable. Its events are raised on
// the next frame, as a store answers after the call returns.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GooglePurchase
{
	public string productId;
}

// No store is here to give title, description or price: they stay empty.
public class GoogleSkuInfo
{
	public string productId;
	public string title = "";
	public string description = "";
	public string price = "";
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;

	static GoogleIABManager()
	{
		Engine.Unloading += () => {
			billingSupportedEvent = null;
			billingNotSupportedEvent = null;
			queryInventorySucceededEvent = null;
			queryInventoryFailedEvent = null;
			purchaseSucceededEvent = null;
			purchaseFailedEvent = null;
		};
	}

	internal static void RaiseBillingSupported() { if (billingSupportedEvent != null) billingSupportedEvent(); }
	internal static void RaiseQueryInventorySucceeded(List<GooglePurchase> owned, List<GoogleSkuInfo> skus) { if (queryInventorySucceededEvent != null) queryInventorySucceededEvent(owned, skus); }
	internal static void RaisePurchaseSucceeded(GooglePurchase purchase) { if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase); }
	internal static void RaisePurchaseFailed(string message) { if (purchaseFailedEvent != null) purchaseFailedEvent(message); }
}

public static class GoogleIAB
{
	static HashSet<string> paid = new HashSet<string>();
	static List<string> owned = new List<string>();

	static GoogleIAB()
	{
		Engine.Unloading += () => {
			paid.Clear();
			owned.Clear();
		};
	}

	// For a test's own call: the next purchaseProduct of this sku succeeds.
	public static void markPaid(string sku)
	{
		paid.Add(sku);
	}

	public static void init(string publicKey)
	{
		Engine.Later(GoogleIABManager.RaiseBillingSupported);
	}

	// Answers with a sku info per asked sku and every owned purchase.
	public static void queryInventory(string[] skus)
	{
		List<GoogleSkuInfo> infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus)
		{
			GoogleSkuInfo info = new GoogleSkuInfo();
			info.productId = sku;
			infos.Add(info);
		}
		List<GooglePurchase> purchases = new List<GooglePurchase>();
		foreach (string id in owned)
			purchases.Add(Purchase(id));
		Engine.Later(() => GoogleIABManager.RaiseQueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku)
	{
		if (!paid.Contains(sku))
		{
			Engine.Later(() => GoogleIABManager.RaisePurchaseFailed("The purchase of " + sku + " was not paid: no store is here to take payment."));
			return;
		}
		if (!owned.Contains(sku))
			owned.Add(sku);
		GooglePurchase purchase = Purchase(sku);
		Engine.Later(() => GoogleIABManager.RaisePurchaseSucceeded(purchase));
	}

	static GooglePurchase Purchase(string sku)
	{
		GooglePurchase p = new GooglePurchase();
		p.productId = sku;
		return p;
	}
}
