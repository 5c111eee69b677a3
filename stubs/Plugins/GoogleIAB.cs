// Stand-in for Prime31's GoogleIAB (Google Play In-App Billing plugin). There is no store here, so
// it answers unpaid: billing is supported once init has bound the service, the inventory holds the
// products asked for and no purchase, and a purchase ends as cancelled by the user. Only a test's own
// call (testPayNextPurchase) makes the next purchase go through. The store's titles and prices cannot
// be known here: a product's title is its sku, its price "" (priceRaw 0, currency "") unless a test
// sets one with testSetPrice. The public key given to init is kept as given and signature
// auto-verification as set; nothing is signed here, so nothing is checked against them.
// Answers arrive through GoogleIABManager's events on a later engine frame, as from the real service.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static class GoogleIAB
{
	static bool logging;
	static bool bound;
	static readonly Dictionary<string, GooglePurchase> owned = new Dictionary<string, GooglePurchase>();
	static readonly Dictionary<string, GoogleSkuInfo> prices = new Dictionary<string, GoogleSkuInfo>();
	static bool pay_next_purchase;
	static int order_count;

	public static void enableLogging(bool shouldEnable)
	{
		logging = shouldEnable;
	}

	public static void setAutoVerifySignatures(bool shouldVerify)
	{
		log("setAutoVerifySignatures(" + shouldVerify + ")");
	}

	public static void init(string publicKey)
	{
		bound = true;
		log("init");
		Engine.Post(GoogleIABManager.raiseBillingSupported);
	}

	public static void unbindService()
	{
		bound = false;
		log("unbindService");
	}

	public static void queryInventory(string[] skus)
	{
		log("queryInventory(" + string.Join(",", skus) + ")");
		if (!bound) {
			Engine.Post(() => GoogleIABManager.raiseQueryInventoryFailed("Billing service is not bound"));
			return;
		}
		var purchases = new List<GooglePurchase>(owned.Values);
		var infos = new List<GoogleSkuInfo>();
		foreach (string sku in skus) {
			GoogleSkuInfo set;
			prices.TryGetValue(sku, out set);
			infos.Add(new GoogleSkuInfo {
				productId = sku,
				title = sku,
				price = set != null ? set.price : "",
				priceRaw = set != null ? set.priceRaw : 0,
				currencyCode = set != null ? set.currencyCode : ""
			});
		}
		Engine.Post(() => GoogleIABManager.raiseQueryInventorySucceeded(purchases, infos));
	}

	public static void purchaseProduct(string sku)
	{
		log("purchaseProduct(" + sku + ")");
		if (!bound) {
			Engine.Post(() => GoogleIABManager.raisePurchaseFailed("Billing service is not bound"));
			return;
		}
		if (owned.ContainsKey(sku)) {
			Engine.Post(() => GoogleIABManager.raisePurchaseFailed("Unable to buy item (response: 7:Item Already Owned)"));
			return;
		}
		if (!pay_next_purchase) {
			Engine.Post(() => GoogleIABManager.raisePurchaseFailed("User canceled. (response: 1:User Canceled)"));
			return;
		}
		pay_next_purchase = false;
		order_count++;
		var purchase = new GooglePurchase {
			productId = sku,
			orderId = "test-order." + order_count,
			purchaseState = GooglePurchase.GooglePurchaseState.Purchased
		};
		owned[sku] = purchase;
		Engine.Post(() => GoogleIABManager.raisePurchaseSucceeded(purchase));
	}

	public static void consumeProduct(string sku)
	{
		log("consumeProduct(" + sku + ")");
		owned.Remove(sku);
	}

	static void log(string message)
	{
		if (logging)
			Debug.Log("GoogleIAB: " + message);
	}

	// ---- for tests only ----

	// The next purchaseProduct goes through as paid (once).
	public static void testPayNextPurchase()
	{
		pay_next_purchase = true;
	}

	// The price the inventory reports for sku from now on.
	public static void testSetPrice(string sku, string price, double priceRaw, string currencyCode)
	{
		prices[sku] = new GoogleSkuInfo { productId = sku, price = price, priceRaw = priceRaw, currencyCode = currencyCode };
	}

	// A fresh process: nothing owned, no prices, no pay flag, not bound, no event handlers.
	public static void testReset()
	{
		owned.Clear();
		prices.Clear();
		pay_next_purchase = false;
		bound = false;
		logging = false;
		GoogleIABManager.clearHandlers();
	}
}
