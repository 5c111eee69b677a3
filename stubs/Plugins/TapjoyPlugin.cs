// Stand-in for the Tapjoy plugin's TapjoyPlugin (offer wall with a virtual-currency balance). There is
// no Tapjoy service here: the balance is 0 and only a test changes it (testTapPoints); ShowOffers opens
// the offer wall and closes it at once. Answers arrive through the events on a later engine frame,
// as from the real plugin.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static class TapjoyPlugin
{
	public static event Action<int> getTapPointsSucceeded;
	public static event Action getTapPointsFailed;
	public static event Action<int> spendTapPointsSucceeded;
	public static event Action spendTapPointsFailed;
	public static event Action<int> tapPointsEarned;
	public static event Action<TapjoyViewType> viewOpened;
	public static event Action<TapjoyViewType> viewClosed;

	static int points;

	public static void RequestTapjoyConnect(string appId, string secretKey, Dictionary<string, object> flags)
	{
		Debug.Log("TapjoyPlugin: RequestTapjoyConnect(" + appId + ")");
	}

	public static void AppPause()
	{
		Debug.Log("TapjoyPlugin: AppPause");
	}

	public static void AppResume()
	{
		Debug.Log("TapjoyPlugin: AppResume");
	}

	public static void GetTapPoints()
	{
		int balance = points;
		Engine.Post(() => {
			if (getTapPointsSucceeded != null)
				getTapPointsSucceeded(balance);
		});
	}

	public static void SpendTapPoints(int amount)
	{
		if (amount > points) {
			Engine.Post(() => {
				if (spendTapPointsFailed != null)
					spendTapPointsFailed();
			});
			return;
		}
		points -= amount;
		int balance = points;
		Engine.Post(() => {
			if (spendTapPointsSucceeded != null)
				spendTapPointsSucceeded(balance);
		});
	}

	public static void ShowOffers()
	{
		Debug.Log("TapjoyPlugin: ShowOffers");
		Engine.Post(() => {
			if (viewOpened != null)
				viewOpened(TapjoyViewType.OFFERWALL);
		});
		Engine.Post(() => {
			if (viewClosed != null)
				viewClosed(TapjoyViewType.OFFERWALL);
		});
	}

	// ---- for tests only ----

	// The balance the Tapjoy service holds for this device.
	public static int testTapPoints {
		get { return points; }
		set { points = value; }
	}

	// A fresh process: a balance of 0 and no event handlers.
	public static void testReset()
	{
		points = 0;
		getTapPointsSucceeded = null;
		getTapPointsFailed = null;
		spendTapPointsSucceeded = null;
		spendTapPointsFailed = null;
		tapPointsEarned = null;
		viewOpened = null;
		viewClosed = null;
	}
}
