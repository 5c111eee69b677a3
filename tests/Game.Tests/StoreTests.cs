using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Boo.Lang;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// Lightning bought in the store (billing stand-in, unpaid unless a test pays), earned on the offer
// wall through the FetchPointBack scene, and asked for by "Lightning Required".
public class StoreTests
{
	static string Data(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs/GameServer/data/master.json")))
			dir = Path.GetDirectoryName(dir);
		return File.ReadAllText(Path.Combine(dir, "stubs/GameServer/data", file));
	}

	// A player at stage 4 in the Menu scene, with the object AutoLogin leaves alive across scenes
	// (InAppPurchase, TapjoyUtil) and fresh billing and offer-wall services.
	static void Menu(bool development = false)
	{
		Engine.Reset(Directory.CreateTempSubdirectory("store").FullName);
		Debug.isDebugBuild = development;
		EncryptedPlayerPrefs.keys = new[] { "k1", "k2", "k3" };
		GoogleIAB.testReset();
		TapjoyPlugin.testReset();
		GameEnv.master = (Hash)Utils.UtilsModule.Deserialize(Data("master.json"));
		GameEnv.texts = (Hash)Utils.UtilsModule.Deserialize(Data("texts/en.json"));
		Player.isPausing = false;
		Player.Load();
		Player.ResetStage(4);
		PuzzleEvent.Clear();
		Engine.RegisterScene("Boot", Services);
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("FetchPointBack", FetchPointBackScene.Build);
		Engine.LoadScene("Boot");
		Engine.LoadScene("Menu");
		Engine.Frames(30);
	}

	static void Services()
	{
		GameObject kept = new GameObject("InAppPurchase");
		kept.AddComponent<InAppPurchase>();
		kept.AddComponent<TapjoyUtil>();
	}

	static T Overlay<T>() where T : Component { return GameObject.Find("OverlayLayer").GetComponentsInChildren<T>().LastOrDefault(); }

	static string[] Texts(Component overlay) { return overlay.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

	static void Click(Component overlay, string label)
	{
		UICamera.Click(overlay.GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == label).gameObject);
	}

	static LightningStoreOverlay Store()
	{
		UICamera.Click(GameObject.Find("Lightning"));
		var store = Overlay<LightningStoreOverlay>();
		Assert.Contains("Loading Products...", Texts(store));
		Engine.Frames(30);
		return store;
	}

	static string Logged(Action action)
	{
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	[Fact]
	public void StoreListsTheProductsThatPassTheirVersionLimitAndACancelledPurchaseChangesNothing()
	{
		Menu();
		GoogleIAB.testSetPrice("lightning_10", "$0.99", 0.99, "USD");
		GoogleIAB.testSetPrice("lightning_60", "$4.99", 4.99, "USD");
		var store = Store();
		// lightning_5 is limited to clients up to 1.2.0.
		var cells = store.GetComponentsInChildren<LightningStoreCell>();
		Assert.Equal(new[] { "lightning_10", "lightning_60" }, cells.Select(c => c.labelText));
		Assert.Equal(new[] { "$0.99", "$4.99" }, cells.Select(c => c.transform.Find("LabelPrice").GetComponent<UILabel>().text));
		Assert.Contains("Get some Lightnings for free", Texts(store));
		Click(store, "lightning_10");
		Engine.Frames(30);
		Assert.Contains("User canceled. (response: 1:User Canceled)", Texts(Overlay<MessageOverlay>()));
		Assert.Equal(0, Player.lightning);
		Assert.True(store != null);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APaidPurchaseCreditsItsLightningOnceAndIsConsumed()
	{
		Menu();
		GooglePurchase paid = null;
		GoogleIABManager.purchaseSucceededEvent += p => paid = p;
		GoogleIAB.testPayNextPurchase();
		Click(Store(), "lightning_60");
		Engine.Frames(30);
		Assert.Equal(60, Player.lightning);
		Assert.Null(Overlay<LightningStoreOverlay>());
		// The service reports the same order again: nothing more is credited.
		var iap = (IAPAndroid)typeof(InAppPurchase).GetField("iap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MenuMonoBehaviour.GetInAppPurchase());
		iap.purchase_succeeded_handler(paid);
		Assert.Equal(60, Player.lightning);
		// Consumed, so it can be bought again.
		GoogleIAB.testPayNextPurchase();
		Click(Store(), "lightning_60");
		Engine.Frames(30);
		Assert.Equal(120, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InAppPurchaseLivesOnAsOneInstanceWhenItsSceneIsLoadedAgain()
	{
		Menu();
		var first = MenuMonoBehaviour.GetInAppPurchase();
		Engine.LoadScene("Boot");
		Engine.LoadScene("Menu");
		Engine.Frames(30);
		Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(InAppPurchase))));
		// The duplicate went before binding the billing events: a paid purchase credits once.
		GoogleIAB.testPayNextPurchase();
		Click(Store(), "lightning_10");
		Engine.Frames(30);
		Assert.Equal(10, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APurchaseThatWouldPassTheLightningLimitIsRefused()
	{
		Menu();
		Player.AddLightning(295);
		GoogleIAB.testPayNextPurchase();
		Click(Store(), "lightning_10");
		Engine.Frames(30);
		Assert.Contains("You can't have more than 300 lightnings.", Texts(Overlay<MessageOverlay>()));
		Assert.Equal(295, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OfferWallClosedGoesThroughFetchPointBackToMenuWithNoPoints()
	{
		Menu();
		var store = Store();
		Click(store, "Get some Lightnings for free");
		Engine.Frames(30);
		Click(Overlay<FetchPointBackOverlay>(), "Get Points");
		Assert.True(Engine.FramesUntil(() => Application.loadedLevelName == "FetchPointBack", 5));
		Assert.True(Engine.FramesUntil(() => Application.loadedLevelName == "Menu", 5));
		Engine.Frames(30);
		Assert.Equal(0, Player.lightning);
		Assert.Equal(0, SaveData.tapPoints);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void PointsAreSpentForLightningAtTheRateAndShownAsATapReward()
	{
		// Development builds convert 2 points to 1 lightning; the odd point stays.
		Menu(true);
		TapjoyPlugin.testTapPoints = 21;
		Click(Store(), "Get some Lightnings for free");
		Engine.Frames(30);
		Click(Overlay<FetchPointBackOverlay>(), "Reload Points");
		Assert.True(Engine.FramesUntil(() => Application.loadedLevelName == "Menu" && Player.lightning > 0, 60));
		Engine.Frames(60);
		Assert.Equal(10, Player.lightning);
		Assert.Equal(1, TapjoyPlugin.testTapPoints);
		Assert.Equal(1, SaveData.tapPoints);
		Assert.Contains("FREE LIGHTNINGS", GameObject.Find("PuzzleOverlayLayer").GetComponentsInChildren<UILabel>().Select(l => l.text));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void FetchPointBackGoesBackToMenuAfterItsTimeOut()
	{
		Menu();
		// The offer wall never answers.
		TapjoyPlugin.testReset();
		Engine.LoadScene("FetchPointBack");
		Engine.Frames(60 * 14);
		Assert.Equal("FetchPointBack", Application.loadedLevelName);
		Assert.True(Engine.FramesUntil(() => Application.loadedLevelName == "Menu", 120));
	}

	[Fact]
	public void LightningRequiredBuyStartsThePaySdk()
	{
		Menu();
		UICamera.Click(GameObject.Find("Gods"));
		Engine.Frames(60);
		UICamera.Click(Overlay<UnitListOverlay>().GetComponentsInChildren<UnitListCell>().First(c => c.labelText == "Geryon").gameObject);
		Engine.Frames(60);
		var detail = GameObject.Find("PuzzleOverlayLayer").GetComponentInChildren<PuzzleUnitDetailOverlay>();
		Click(detail, "unlock");
		Engine.Frames(30);
		var required = Overlay<LightningRequiredOverlay>();
		Assert.Contains("\nNeed:30", Texts(required).First(t => t.StartsWith("Lightning Required!")));
		Assert.Contains("callAndroid(startPaySDK, start pay sdk)", Logged(() => Click(required, "Buy")));
		Engine.Frames(30);
		Assert.Null(Overlay<LightningRequiredOverlay>());
		Assert.Null(Player.allUnits["geryon"]);
		Assert.Empty(Engine.Errors);
	}
}
