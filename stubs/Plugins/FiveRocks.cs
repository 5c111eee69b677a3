// Stand-in for the FiveRocks analytics plugin (namespace FiveRocksUnity): each call is logged, nothing
// is sent anywhere.
using UnityEngine;

namespace FiveRocksUnity
{
	public static class FiveRocks
	{
		public static void TrackEvent(string category, string name, string parameter1, string parameter2, long value)
		{
			Debug.Log("FiveRocks: TrackEvent(" + category + ", " + name + ", " + parameter1 + ", " + parameter2 + ", " + value + ")");
		}

		public static void TrackPurchase(string productName, string currencyCode, double price, string campaignId)
		{
			Debug.Log("FiveRocks: TrackPurchase(" + productName + ", " + currencyCode + ", " + price + ", " + campaignId + ")");
		}

		public static void SetUserLevel(int userLevel)
		{
			Debug.Log("FiveRocks: SetUserLevel(" + userLevel + ")");
		}
	}
}
