// Stand-in for Prime31's GooglePurchase (Google Play In-App Billing plugin): one purchase the store
// reports as owned. Only the members the game reads.
public class GooglePurchase
{
	public enum GooglePurchaseState { Purchased, Canceled, Refunded }

	public string productId { get; set; }
	public string orderId { get; set; }
	public GooglePurchaseState purchaseState { get; set; }

	public override string ToString()
	{
		return "<GooglePurchase> productId: " + productId + ", orderId: " + orderId + ", purchaseState: " + purchaseState;
	}
}
