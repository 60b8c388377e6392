// Stands in for the Google Play in-app billing plugin (GoogleIAB, GoogleIABManager, GooglePurchase,
// GoogleSkuInfo), with only the members the game's code uses. There is no store here: billing binds,
// but the inventory query and every purchase fail, so nothing is priced or paid. Only a test's own
// call (setting GoogleIAB.testPaid) makes a purchase succeed.
using System;
using System.Collections.Generic;

public static class GoogleIAB
{
	/// <summary>
	/// Set only by tests: while true, purchaseProduct succeeds. False (unpaid) by default.
	/// </summary>
	public static bool testPaid = false;

	/// <summary>
	/// Products bought and not yet consumed.
	/// </summary>
	static List<string> ownedProducts = new List<string>();

	public static void init(string publicKey)
	{
		GoogleIABManager.RaiseBillingSupported();
	}

	public static void unbindService()
	{
	}

	public static bool areSubscriptionsSupported()
	{
		return false;
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
	}

	public static void enableLogging(bool shouldEnable)
	{
	}

	public static void queryInventory(string[] skus)
	{
		GoogleIABManager.RaiseQueryInventoryFailed("no store available");
	}

	public static void purchaseProduct(string sku)
	{
		if (!testPaid)
		{
			GoogleIABManager.RaisePurchaseFailed("purchase not paid");
			return;
		}
		ownedProducts.Add(sku);
		GoogleIABManager.RaisePurchaseSucceeded(new GooglePurchase(sku));
	}

	public static void consumeProduct(string sku)
	{
		if (!ownedProducts.Remove(sku))
		{
			GoogleIABManager.RaiseConsumePurchaseFailed("item not owned");
			return;
		}
		GoogleIABManager.RaiseConsumePurchaseSucceeded(new GooglePurchase(sku));
	}
}

public static class GoogleIABManager
{
	public static event Action billingSupportedEvent;
	public static event Action<string> billingNotSupportedEvent;
	public static event Action<List<GooglePurchase>, List<GoogleSkuInfo>> queryInventorySucceededEvent;
	public static event Action<string> queryInventoryFailedEvent;
	public static event Action<GooglePurchase> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<GooglePurchase> consumePurchaseSucceededEvent;
	public static event Action<string> consumePurchaseFailedEvent;

	internal static void RaiseBillingSupported()
	{
		if (billingSupportedEvent != null) billingSupportedEvent();
	}

	internal static void RaiseQueryInventoryFailed(string error)
	{
		if (queryInventoryFailedEvent != null) queryInventoryFailedEvent(error);
	}

	internal static void RaisePurchaseSucceeded(GooglePurchase purchase)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(purchase);
	}

	internal static void RaisePurchaseFailed(string error)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(error);
	}

	internal static void RaiseConsumePurchaseSucceeded(GooglePurchase purchase)
	{
		if (consumePurchaseSucceededEvent != null) consumePurchaseSucceededEvent(purchase);
	}

	internal static void RaiseConsumePurchaseFailed(string error)
	{
		if (consumePurchaseFailedEvent != null) consumePurchaseFailedEvent(error);
	}
}

public class GooglePurchase
{
	public string productId;

	public GooglePurchase(string productId)
	{
		this.productId = productId;
	}
}

public class GoogleSkuInfo
{
	public string productId;
	public string title;
	public string price;
}
