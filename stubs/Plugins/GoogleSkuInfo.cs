// Stand-in for Prime31's GoogleSkuInfo (Google Play In-App Billing plugin): one product of the store
// inventory. Only the members the game reads.
public class GoogleSkuInfo
{
	public string productId { get; set; }
	public string title { get; set; }
	public string price { get; set; }        // the store's formatted price
	public double priceRaw { get; set; }
	public string currencyCode { get; set; }

	public override string ToString()
	{
		return "<GoogleSkuInfo> productId: " + productId + ", title: " + title + ", price: " + price;
	}
}
