using System;
using System.IO;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The Menu scene as the start builds it, on the shipped master data: the header, the row of gods,
// their detail and skill menu, the stage clear, the rewards and the high score.
public class MenuSceneTests : IDisposable
{
	static string Data(string file) { return File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data", file)); }

	// The scene goes with its messages, so the pieces leave the board's counts.
	public void Dispose()
	{
		Engine.RegisterScene("Empty", () => { });
		Engine.LoadScene("Empty");
		Engine.Frame();
		Player.isPausing = false;
	}

	// A player at the stage with the gods in their slots, in the Menu scene after its first frames.
	static void Menu(int stage, params string[] gods)
	{
		Engine.Reset(Directory.CreateTempSubdirectory("menu").FullName);
		Engine.Seed(3);
		EncryptedPlayerPrefs.keys = new[] { "k1", "k2", "k3" };
		GameEnv.master = (Hash)Utils.UtilsModule.Deserialize(Data("master.json"));
		GameEnv.texts = (Hash)Utils.UtilsModule.Deserialize(Data("texts/en.json"));
		Player.isPausing = false;
		Player.Load();
		Player.ResetStage(stage);
		for (int i = 0; i < gods.Length; i++) Player.PlaceUnit(i, gods[i]);
		PuzzleEvent.Clear();
		// What the loading screen leaves alive for the Menu.
		new GameObject("InAppPurchase").AddComponent<InAppPurchase>();
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.LoadScene("Menu");
		Engine.Frames(30);
	}

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static CollectPieceController Board() { return GameObject.Find("PuzzleController").GetComponent<CollectPieceController>(); }

	static UnitCell Cell(int i) { return GameObject.Find("UnitLayer").GetComponent<UnitLayer>().cellAt(i); }

	static T Overlay<T>() where T : Component { return GameObject.Find("PuzzleOverlayLayer").GetComponentInChildren<T>(); }

	static void Click(string name) { UICamera.Click(GameObject.Find(name)); }

	static void ClickRow(Component overlay, string label)
	{
		UICamera.Click(overlay.GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == label).gameObject);
	}

	static UILabel Label(Component c, string child) { return c.transform.Find(child).GetComponent<UILabel>(); }

	static Vector3 At = new Vector3(320, 900, 0);

	[Fact]
	public void HeaderShowsTheMonsterItsDamageItsHealAndTheNextOne()
	{
		Menu(3, "zeus");
		Assert.Equal("HP 2,000", Text("HP"));
		Board().attack_monster(new List(), 0, 500, At);
		Engine.Frames(120);
		Assert.Equal("HP 1,500", Text("HP"));
		// A heal waits for the damage shown before it.
		Player.monster.hp += 100;
		PuzzleEvent.Push(new Hash { { "name", "MonsterHeal" }, { "hp", Player.monster.hp } });
		Engine.Frames(180);
		Assert.Equal("HP 1,600", Text("HP"));
		Player.ResetStage(4);
		Engine.Frames(60);
		Assert.Equal("HP 3,500", Text("HP"));
		Assert.Equal("Stage 4", Text("Stage"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RowShowsLevelExpCooldownAndPowerAndALevelUpOpensItsOverlay()
	{
		Menu(1, "zeus", "hera");
		Assert.Equal("Lv.1", Label(Cell(0), "Level").text);
		Assert.Equal("+" + ((int)(Player.units[0].atk * 1000) / 10f) + "%", Label(Cell(0), "Power/Label").text);
		Board().add_exp(new List(), 0, 5, At);
		Engine.Frames(120);
		Assert.InRange(Cell(0).transform.Find("EXPMeter").localScale.x, 0.45f, 0.5f);
		Player.units[1].DoCoolDown();
		Engine.Frames(10);
		Assert.Equal(Player.units[1].coolDownCount.ToString(), Label(Cell(1), "CoolDown").text);
		// The bar fills up before the overlay opens, so the next level's bar must not lie on its way.
		Board().add_exp(new List(), 0, 10, At);
		Assert.True(Engine.FramesUntil(() => Overlay<PuzzleUnitLevelupOverlay>() != null, 300));
		Engine.Frames(10);
		Assert.Equal("Lv.1 → Lv.2", Label(Overlay<PuzzleUnitLevelupOverlay>(), "Level").text);
		Assert.Equal("Lv.2", Label(Cell(0), "Level").text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillMenuDetailShowsTheGodAndRemovesItFromTheRow()
	{
		Menu(1, "zeus", "hera");
		UICamera.Click(Cell(1).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		Click("OpenDetail(Clone)");
		Engine.Frames(60);
		var detail = Overlay<PuzzleUnitDetailOverlay>();
		Assert.Equal("Hera", Label(detail, "UnitName").text);
		Assert.Contains("Level 1", Label(detail, "UnitComment").text);
		ClickRow(detail, "remove from the unit");
		Engine.Frames(60);
		Assert.Null(Player.units[1]);
		Assert.Null(Cell(1).unit);
		Assert.Null(Overlay<PuzzleUnitDetailOverlay>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void GodListDetailDeploysAnOwnedGodAndPricesAnUnlockInLightning()
	{
		Menu(5, "zeus", "hera");
		Player.InitUnit("poseidon");
		Click("Gods");
		Engine.Frames(30);
		ClickRow(GameObject.Find("OverlayLayer").GetComponentInChildren<UnitListOverlay>(), "Poseidon");
		Engine.Frames(120);
		ClickRow(Overlay<PuzzleUnitDetailOverlay>(), "deploy");
		Engine.Frames(60);
		Assert.Equal("poseidon", Cell(2).unit.name);
		// After an action the list does not come back.
		Assert.Null(GameObject.Find("OverlayLayer").GetComponentInChildren<UnitListOverlay>());
		Click("Gods");
		Engine.Frames(30);
		ClickRow(GameObject.Find("OverlayLayer").GetComponentInChildren<UnitListOverlay>(), "Geryon");
		Engine.Frames(120);
		ClickRow(Overlay<PuzzleUnitDetailOverlay>(), "unlock");
		Engine.Frames(10);
		Assert.NotNull(GameObject.Find("OverlayLayer").GetComponentInChildren<LightningRequiredOverlay>());
		Assert.False(Player.allUnits.ContainsKey("geryon"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillMenuUsesTheSkillForLightningOrTakesThePayPath()
	{
		Menu(4, "zeus", "hera");
		Player.AddLightning(2);
		UICamera.Click(Cell(0).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		foreach (string button in new[] { "UseSkillConfirm(Clone)", "OpenDetail(Clone)", "OpenGodList(Clone)", "UseSkillCancel(Clone)" })
			Assert.NotNull(GameObject.Find(button));
		Click("UseSkillConfirm(Clone)");
		Engine.Frames(60);
		Assert.Equal(0, Player.totalLightning);
		Assert.False(Player.units[0].canUseSkill);
		// Hera's skill costs 1: none is left, so Use starts the pay SDK instead.
		Assert.True(Engine.FramesUntil(() => Board().canUseSkill, 600));
		UICamera.Click(Cell(1).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { Click("UseSkillConfirm(Clone)"); }
		finally { Console.SetOut(console); }
		Assert.Contains("callAndroid(startPaySDK", log.ToString());
		Assert.True(Player.units[1].canUseSkill);
		// While zeus cools down its menu has no Use.
		Engine.Frames(60);
		UICamera.Click(Cell(0).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		Assert.Null(GameObject.Find("UseSkillConfirm(Clone)"));
		Assert.NotNull(GameObject.Find("OpenDetail(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageClearShattersTheMonsterCongratulatesShowsTheJourneyAndPlacesTheDrop()
	{
		Menu(3, "zeus");
		Board().attack_monster(new List(), 0, Player.monster.hp, At);
		Assert.True(Engine.FramesUntil(() => GameObject.Find("BrokenMonsterPiece(Clone)") != null, 300));
		Assert.True(Engine.FramesUntil(() => Overlay<PuzzleCongratulationsOverlay>() != null, 300));
		Engine.Frames(60);
		var congratulations = Overlay<PuzzleCongratulationsOverlay>();
		Assert.Equal("CONGRATULATIONS!", Label(congratulations, "Title").text);
		Assert.Equal("Destroyed Stage 3 : Geryon", Label(congratulations, "Panel/MonsterName").text);
		ClickRow(congratulations, "continue");
		Engine.Frames(10);
		Assert.NotNull(GameObject.Find("OverlayLayer").GetComponentInChildren<StageSelectOverlay>());
		Assert.True(Engine.FramesUntil(() => Overlay<PuzzleNewUnitOverlay>() != null, 600));
		Engine.Frames(60);
		ClickRow(Overlay<PuzzleNewUnitOverlay>(), "continue");
		Engine.Frames(60);
		Assert.Equal("geryon", Player.units[1].name);
		Assert.Equal("geryon", Cell(1).unit.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewGodForAFullRowReplacesTheChosenOneOrIsDeclined()
	{
		Menu(1, "zeus", "hera", "poseidon");
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", At }, { "result", new Hash { { "item", "unit" }, { "name", "apollo" } } } });
		Engine.Frames(60);
		var overlay = Overlay<PuzzleNewUnitOverlay>();
		Assert.Equal("choose a place", Label(overlay, "ChooseAPlace/Label").text);
		UICamera.Click(Cell(2).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
		Click("ChangeConfirm(Clone)");
		Engine.Frames(30);
		ClickRow(GameObject.Find("OverlayLayer").GetComponentInChildren<ConfirmOverlay>(), "OK");
		Engine.Frames(60);
		Assert.Equal("apollo", Player.units[2].name);
		Assert.Equal("apollo", Cell(2).unit.name);
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", At }, { "result", new Hash { { "item", "unit" }, { "name", "ares" } } } });
		Engine.Frames(60);
		ClickRow(Overlay<PuzzleNewUnitOverlay>(), "decline");
		Engine.Frames(30);
		ClickRow(GameObject.Find("OverlayLayer").GetComponentInChildren<ConfirmOverlay>(), "OK");
		Engine.Frames(60);
		Assert.Null(Overlay<PuzzleNewUnitOverlay>());
		Assert.Equal(new[] { "zeus", "hera", "apollo" }, Player.units.Select(u => u.name));
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", At }, { "result", new Hash { { "item", "weapon" }, { "unit", "zeus" }, { "name", "sword" }, { "grade", 1 } } } });
		Engine.Frames(60);
		Assert.Equal("NEW WEAPON", Label(Overlay<PuzzleNewWeaponOverlay>(), "Title").text);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DailyRewardRefillsFromTheOldValueAndTheTapRewardBlinksTheStock()
	{
		Menu(4, "zeus");
		PuzzleEvent.Push(new Hash { { "name", "Reward" }, { "date", "2024-01-02" }, { "old_value", 2 }, { "lightning", 2 } });
		Player.AddTapReward(3);
		Engine.Frames(120);
		var daily = Overlay<PuzzleDailyRewardOverlay>();
		Assert.Equal(new[] { "L_2", "L_3" }, daily.GetComponentsInChildren<UISprite>().Where(s => s.spriteName == "mark_lightning_l").Select(s => s.name));
		Assert.Equal("mark_lightning_base_l", daily.transform.Find("Lightning/L_4").GetComponent<UISprite>().spriteName);
		ClickRow(daily, "OK");
		Engine.Frames(60);
		var reward = Overlay<PuzzleRewardOverlay>();
		Assert.Equal("FREE LIGHTNINGS", Label(reward, "Title").text);
		Assert.Equal("x3", Label(reward, "Amount").text);
		ClickRow(reward, "receive");
		Engine.Frames(20);
		Assert.NotEqual(Vector3.one, GameObject.Find("Lightning/L_0").transform.localScale);
		Assert.Equal("x 3", Text("Count"));
		Click("Lightning");
		Engine.Frames(10);
		Assert.NotNull(GameObject.Find("OverlayLayer").GetComponentInChildren<LightningStoreOverlay>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpButtonPushesTheBoardUpAndBlinksWhenAsked()
	{
		Menu(1, "zeus");
		Piece bottom = Piece.Find(0, 0);
		Click("BottomUp");
		Assert.True(Engine.FramesUntil(() => Piece.Find(0, 1) == bottom, 300));
		PuzzleEvent.Push(new Hash { { "name", "FlashUpButton" } });
		Engine.Frames(3);
		Assert.True(GameObject.Find("BottomUp").GetComponent<UIWidget>().alpha < 1);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewHighScoreCountsUpInTheLabel()
	{
		Menu(1, "zeus");
		Player.highScore = 12345;
		PuzzleEvent.Push(new Hash { { "name", "HighScore" }, { "score", 12345 } });
		Engine.Frames(5);
		Assert.NotEqual("12,345", Text("HighScore"));
		Engine.Frames(200);
		Assert.Equal("12,345", Text("HighScore"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void ExtraSwitchesTheMusicAndAchievementsListWhatIsAchieved()
	{
		Menu(1, "zeus");
		Player.AddAchievement("chained_3_bombs");
		Click("Extra");
		Engine.Frames(30);
		var extra = GameObject.Find("OverlayLayer").GetComponentInChildren<ExtraOverlay>();
		ClickRow(extra, "BGM");
		Assert.True(BgmEffector.isMute);
		ClickRow(extra, "JOURNEY");
		Engine.Frames(30);
		Assert.NotNull(GameObject.Find("OverlayLayer").GetComponentInChildren<StageSelectOverlay>());
		BgmEffector.isMute = false;
		Click("Achievements");
		Engine.Frames(30);
		var rows = GameObject.Find("OverlayLayer").GetComponentInChildren<AchievementListOverlay>().GetComponentsInChildren<AchievementListCell>();
		Assert.Equal(GameEnv.masterAchievement.Count, rows.Length);
		Assert.Equal("complete", Label(rows[0], "Status").text);
		Assert.Equal("+1", Label(rows[0], "Lightning").text);
		Assert.All(rows.Skip(1), r => Assert.Equal("unachieved", Label(r, "Status").text));
		Assert.Empty(Engine.Errors);
	}
}
