using System.Reflection;

// Lightning bought in the store (billing stand-in, unpaid unless a test pays), earned on the offer
// wall through the FetchPointBack scene, and asked for by "Lightning Required".
public class StoreTests
{
	public StoreTests()
	{
		Run();
		Engine.RegisterScene("Boot", Services);
	}

	// A player at stage 4 in the Menu scene, with the object AutoLogin leaves alive across scenes
	// (InAppPurchase, TapjoyUtil).
	static void Menu(bool development = false)
	{
		Debug.isDebugBuild = development;
		Engine.LoadScene("Boot");
		TestGame.Menu(4);
	}

	static void Services()
	{
		GameObject kept = new GameObject("InAppPurchase");
		kept.AddComponent<InAppPurchase>();
		kept.AddComponent<TapjoyUtil>();
	}

	static LightningStoreOverlay Store()
	{
		Click("Lightning");
		var store = Layer<LightningStoreOverlay>();
		Assert.Contains("Loading Products...", Texts(store));
		Engine.Frames(30);
		return store;
	}

	// The product bought in the store, paid.
	static void Buy(string product)
	{
		GoogleIAB.testPayNextPurchase();
		ClickRow(Store(), product, 30);
	}

	// The store's way to the offer wall.
	static FetchPointBackOverlay OfferWall()
	{
		ClickRow(Store(), "Get some Lightnings for free", 30);
		return Layer<FetchPointBackOverlay>();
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
		Assert.Equal(new[] { "$0.99", "$4.99" }, cells.Select(c => Text(c, "LabelPrice")));
		Assert.Contains("Get some Lightnings for free", Texts(store));
		ClickRow(store, "lightning_10", 30);
		Assert.Contains("User canceled. (response: 1:User Canceled)", Texts(Layer<MessageOverlay>()));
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
		Buy("lightning_60");
		Assert.Equal(60, Player.lightning);
		Assert.Null(Layer<LightningStoreOverlay>());
		// The service reports the same order again: nothing more is credited.
		var iap = (IAPAndroid)typeof(InAppPurchase).GetField("iap", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(MenuMonoBehaviour.GetInAppPurchase());
		iap.purchase_succeeded_handler(paid);
		Assert.Equal(60, Player.lightning);
		// Consumed, so it can be bought again.
		Buy("lightning_60");
		Assert.Equal(120, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void InAppPurchaseLivesOnAsOneInstanceWhenItsSceneIsLoadedAgain()
	{
		Menu();
		var first = MenuMonoBehaviour.GetInAppPurchase();
		Menu();
		Assert.Same(first, Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(InAppPurchase))));
		// The duplicate went before binding the billing events: a paid purchase credits once.
		Buy("lightning_10");
		Assert.Equal(10, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void APurchaseThatWouldPassTheLightningLimitIsRefused()
	{
		Menu();
		Player.AddLightning(295);
		Buy("lightning_10");
		Assert.Contains("You can't have more than 300 lightnings.", Texts(Layer<MessageOverlay>()));
		Assert.Equal(295, Player.lightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void OfferWallClosedGoesThroughFetchPointBackToMenuWithNoPoints()
	{
		Menu();
		ClickRow(OfferWall(), "Get Points");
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
		ClickRow(OfferWall(), "Reload Points");
		Assert.True(Engine.FramesUntil(() => Application.loadedLevelName == "Menu" && Player.lightning > 0, 60));
		Engine.Frames(60);
		Assert.Equal(10, Player.lightning);
		Assert.Equal(1, TapjoyPlugin.testTapPoints);
		Assert.Equal(1, SaveData.tapPoints);
		Assert.Contains("FREE LIGHTNINGS", Texts(GameObject.Find("PuzzleOverlayLayer").transform));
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
		OpenGod("Geryon");
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "unlock", 30);
		var required = Layer<LightningRequiredOverlay>();
		Assert.Contains("\nNeed:30", Texts(required).First(t => t.StartsWith("Lightning Required!")));
		Assert.Contains("callAndroid(startPaySDK, start pay sdk)", Logged(() => ClickRow(required, "Buy")));
		Engine.Frames(30);
		Assert.Null(Layer<LightningRequiredOverlay>());
		Assert.Null(Player.allUnits["geryon"]);
		Assert.Empty(Engine.Errors);
	}
}
