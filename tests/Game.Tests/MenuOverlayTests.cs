using System;
using System.IO;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// What the Menu scene's buttons open: the god list and a god's detail, the journey, the credits,
// the ranking, the share buttons and the review prompt.
public class MenuOverlayTests
{
	// ShareAgent keeps the first capture folder it sees, so every test here uses one folder.
	static readonly string folder = Path.Combine(Path.GetTempPath(), "menu-overlay-tests");

	// A player who reached max, now at stage, with the gods in their slots, in the Menu scene.
	static void Menu(int max, int stage, params string[] gods)
	{
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
		Engine.Reset(folder);
		Engine.Seed(3);
		EncryptedPlayerPrefs.keys = new[] { "k1", "k2", "k3" };
		GameEnv.master = (Hash)Utils.UtilsModule.Deserialize(Data("master.json"));
		GameEnv.texts = (Hash)Utils.UtilsModule.Deserialize(Data("texts/en.json"));
		Player.isPausing = false;
		Player.Load();
		Player.ResetStage(max);
		Player.ResetStage(stage);
		for (int i = 0; i < gods.Length; i++) Player.PlaceUnit(i, gods[i]);
		PuzzleEvent.Clear();
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("AutoLogin", AutoLoginScene.Build);
		Engine.LoadScene("Menu");
		Engine.Frames(30);
	}

	static string Data(string file) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)); }

	static T Layer<T>() where T : Component { return GameObject.Find("OverlayLayer").GetComponentsInChildren<T>().LastOrDefault(); }

	static T Puzzle<T>() where T : Component { return GameObject.Find("PuzzleOverlayLayer").GetComponentInChildren<T>(); }

	static void Click(string name) { UICamera.Click(GameObject.Find(name)); }

	static void ClickRow(Component overlay, string label)
	{
		UICamera.Click(overlay.GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == label).gameObject);
		Engine.Frames(60);
	}

	static string Text(Component c, string child) { return c.transform.Find(child).GetComponent<UILabel>().text; }

	static string Message() { return Text(Layer<OverlayTextCell>(), "Label"); }

	static string Logged(Action action)
	{
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}

	static void Open(string god)
	{
		Click("Gods");
		Engine.Frames(60);
		ClickRow(Layer<UnitListOverlay>(), god);
		Engine.Frames(60);
	}

	[Fact]
	public void GodListShowsTheShownGodsByIdWithCostAndWeaponsAndComesBackAtItsScroll()
	{
		Menu(5, 5, "zeus");
		((Hash)GameEnv.masterUnits["hera"])["is_hidden"] = true;
		Player.AddWeapon("zeus", 2);
		Click("Gods");
		Engine.Frames(60);
		UnitListCell[] rows = Layer<UnitListOverlay>().GetComponentsInChildren<UnitListCell>();
		Assert.Equal(GameEnv.masterUnits.Count - 1, rows.Length);
		Assert.Equal(new[] { "Zeus", "Poseidon", "Athena", "Apollo" }, rows.Take(4).Select(r => r.labelText));
		Assert.Equal("In Unit / Level:1 / Attack:+30%", Text(rows[0], "Status"));
		Assert.Equal("mark_equip_base", rows[0].transform.Find("Weapon_0").GetComponent<UISprite>().spriteName);
		Assert.NotEqual("mark_equip_base", rows[0].transform.Find("Weapon_1").GetComponent<UISprite>().spriteName);
		Assert.Equal("NOT GET YET", Text(rows[1], "Status"));
		Assert.Equal("x 30", Text(rows.First(r => r.labelText == "Geryon"), "DeployCost"));

		UICamera.Press(rows[3].gameObject, true, new Vector2(320, 500));
		UICamera.Drag(rows[3].gameObject, new Vector2(0, 300));
		UICamera.Press(rows[3].gameObject, false);
		Engine.Frames(120);
		float scroll = Layer<UnitListOverlay>().scrollAmount;
		Assert.True(scroll >= 300);
		ClickRow(Layer<UnitListOverlay>(), "Apollo");
		Engine.Frames(60);
		var detail = Puzzle<PuzzleUnitDetailOverlay>();
		Assert.Equal("Apollo", Text(detail, "UnitName"));
		Assert.Null(Layer<UnitListOverlay>());
		ClickRow(detail, "Close");
		Assert.Equal(scroll, Layer<UnitListOverlay>().scrollAmount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GodDetailDeploysAnOwnedGodRemovesADeployedOneAndUnlocksForLightning()
	{
		Menu(5, 5, "zeus");
		Player.InitUnit("apollo");
		Open("Apollo");
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "deploy");
		Assert.Equal("apollo", Player.units[1].name);
		Assert.Equal("apollo", GameObject.Find("UnitLayer").GetComponent<UnitLayer>().cellAt(1).unit.name);
		Assert.Null(Layer<UnitListOverlay>());

		Open("Zeus");
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "remove from the unit");
		Assert.Null(Player.units[0]);
		Assert.Null(Layer<UnitListOverlay>());

		Player.AddLightning(30);
		Open("Geryon");
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "unlock");
		Assert.Equal("geryon", Player.units[0].name);
		Assert.Equal(0, Player.totalLightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewGodOpensTheDetailOfAGodInTheRowAndItsShareIsCapturedAndRecorded()
	{
		Menu(5, 5, "zeus", "hera", "poseidon");
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", Vector3.zero }, { "result", new Hash { { "item", "unit" }, { "name", "apollo" } } } });
		Engine.Frames(60);
		UICamera.Click(GameObject.Find("UnitLayer").GetComponent<UnitLayer>().cellAt(1).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		Click("OpenDetail(Clone)");
		Engine.Frames(60);
		var detail = Puzzle<PuzzleUnitDetailOverlay>();
		Assert.Equal("Hera", Text(detail, "UnitName"));
		ClickRow(detail, "Close");

		string log = Logged(() => { Click("Share"); Engine.Frames(2); });
		Assert.Contains("SocialConnector: Share(I got Apollo in @playMUJO! #mujo, http://appstore.com/mujo, " + folder + "/share_ss.png)", log);
		Assert.True(Player.HasAchievement("first_share_when_collected_a_god"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageClearSharesAndThenAsksForAReviewThatLaterLeavesOpenAndRateCompletes()
	{
		Menu(6, 4, "zeus");
		GameObject.Find("PuzzleController").GetComponent<CollectPieceController>().attack_monster(new List(), 0, Player.monster.hp, new Vector3(320, 900, 0));
		Assert.True(Engine.FramesUntil(() => Puzzle<PuzzleCongratulationsOverlay>() != null, 300));
		Engine.Frames(90);
		var congratulations = Puzzle<PuzzleCongratulationsOverlay>();
		string log = Logged(() => { ClickRow(congratulations, "Share"); });
		Assert.Contains("SocialConnector: Share(I destroyed Stage 4 : Knight Pair in @playMUJO! #mujo", log);
		Assert.True(Player.HasAchievement("first_share_when_cleared_a_stage"));

		ClickRow(congratulations, "continue");
		Assert.True(Engine.FramesUntil(() => Layer<ReviewOverlay>() != null, 300));
		ClickRow(Layer<ReviewOverlay>(), "Later");
		Assert.Null(Layer<ReviewOverlay>());
		PuzzleEvent.Clear();
		Player.RequestReview();
		Assert.Equal("RequestReview", PuzzleEvent.Shift()["name"]);

		((PuzzleEffectLayer)UnityEngine.Object.FindObjectOfType(typeof(PuzzleEffectLayer))).present_review();
		Engine.Frames(30);
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.mujo", Logged(() => ClickRow(Layer<ReviewOverlay>(), "Rate")));
		Assert.Null(Layer<ReviewOverlay>());
		Player.RequestReview();
		Assert.Null(PuzzleEvent.Shift());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankingNeedsASignInAndExtraOpensTheCreditsAndTheJourneyWhoseStagesAnswerByState()
	{
		Menu(6, 5);
		Click("Ranking");
		Engine.Frames(30);
		Assert.Equal("Game Center is not available.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close");

		Click("Extra");
		Engine.Frames(30);
		ClickRow(Layer<ExtraOverlay>(), "Credits");
		Assert.Contains("OpenURL: https://alex-morgan.example/", Logged(() => ClickRow(Layer<CreditsOverlay>(), "Design\nAlex Morgan")));
		ClickRow(Layer<CreditsOverlay>(), "Close");
		Assert.Null(Layer<CreditsOverlay>());

		ClickRow(Layer<ExtraOverlay>(), "JOURNEY");
		var journey = Layer<StageSelectOverlay>();
		ClickRow(journey, "Stage 5");
		Assert.Equal("You are here.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close");
		ClickRow(journey, "Stage 8");
		Assert.Equal("Stage 8 is locked.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close");
		ClickRow(journey, "Stage 3");
		Assert.StartsWith("Are you sure to want to go to Stage 3?", Message());
		UICamera.Click(Layer<ConfirmOverlay>().GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == "OK").gameObject);
		Engine.Frame();
		Assert.Equal("AutoLogin", Application.loadedLevelName);
		Assert.Equal(3, Player.stage);
		Assert.Equal(6, Player.maxStage);
		Assert.Empty(Engine.Errors);
	}
}
