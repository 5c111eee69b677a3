// What the Menu scene's buttons open: the god list and a god's detail, the journey, the credits,
// the ranking, the share buttons and the review prompt.
public class MenuOverlayTests
{
	// ShareAgent keeps the first capture folder it sees, so every test here uses one folder.
	static readonly string folder = Path.Combine(Path.GetTempPath(), "menu-overlay-tests");

	/// <summary>
	/// The folder is deleted before Run, so nothing from an earlier test remains in it.
	/// </summary>
	public MenuOverlayTests()
	{
		if (Directory.Exists(folder)) Directory.Delete(folder, true);
		Run(folder);
	}

	/// <summary>
	/// Reads the Label under the OverlayTextCell on the overlay layer, the text of a message or
	/// confirm overlay.
	/// </summary>
	static string Message() { return Text(Layer<OverlayTextCell>(), "Label"); }

	[Fact]
	public void GodListShowsTheShownGodsByIdWithCostAndWeaponsAndComesBackAtItsScroll()
	{
		Menu(5, "zeus");
		((Hash)GameEnv.masterUnits["hera"])["is_hidden"] = true;
		// Hiding hera in the master data drops her row, so the list holds one fewer than
		// masterUnits and runs Zeus, Poseidon, Athena, Apollo.
		Player.AddWeapon("zeus", 2);
		Click("Gods");
		Engine.Frames(60);
		UnitListCell[] rows = Layer<UnitListOverlay>().GetComponentsInChildren<UnitListCell>();
		Assert.Equal(GameEnv.masterUnits.Count - 1, rows.Length);
		Assert.Equal(new[] { "Zeus", "Poseidon", "Athena", "Apollo" }, rows.Take(4).Select(r => r.labelText));
		// Zeus is in the unit at level 1 with +30% attack; Poseidon is not owned.
		Assert.Equal("In Unit / Level:1 / Attack:+30%", Text(rows[0], "Status"));
		Assert.Equal("mark_equip_base", rows[0].transform.Find("Weapon_0").GetComponent<UISprite>().spriteName);
		Assert.NotEqual("mark_equip_base", rows[0].transform.Find("Weapon_1").GetComponent<UISprite>().spriteName);
		Assert.Equal("NOT GET YET", Text(rows[1], "Status"));
		// Geryon's row shows a deploy cost of 30, the amount the unlock test spends.
		Assert.Equal("x 30", Text(rows.First(r => r.labelText == "Geryon"), "DeployCost"));

		// A drag of 300 up the list; after 120 frames the list has scrolled at least that far.
		UICamera.Press(rows[3].gameObject, true, new Vector2(320, 500));
		UICamera.Drag(rows[3].gameObject, new Vector2(0, 300));
		UICamera.Press(rows[3].gameObject, false);
		Engine.Frames(120);
		float scroll = Layer<UnitListOverlay>().scrollAmount;
		Assert.True(scroll >= 300);
		// Opening a god's detail closes the list, and closing the detail brings the list back at
		// the same scroll.
		ClickRow(Layer<UnitListOverlay>(), "Apollo", 120);
		var detail = Puzzle<PuzzleUnitDetailOverlay>();
		Assert.Equal("Apollo", Text(detail, "UnitName"));
		Assert.Null(Layer<UnitListOverlay>());
		ClickRow(detail, "Close", 60);
		Assert.Equal(scroll, Layer<UnitListOverlay>().scrollAmount);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void AListClosedWhileItStillGlidesLeaves()
	{
		Menu(5, "zeus");
		Click("Achievements");
		Engine.Frames(60);
		var rows = Layer<AchievementListOverlay>().GetComponentsInChildren<AchievementListCell>();
		UICamera.Press(rows[1].gameObject, true, new Vector2(320, 500));
		UICamera.Drag(rows[1].gameObject, new Vector2(0, 100));
		UICamera.Press(rows[1].gameObject, false);
		Engine.Frames(5);
		// Closing five frames after a drag, while the list still moves, still removes the overlay.
		ClickRow(Layer<AchievementListOverlay>(), "Close", 150);
		Assert.Null(Layer<AchievementListOverlay>());
	}

	[Fact]
	public void GodDetailDeploysAnOwnedGodRemovesADeployedOneAndUnlocksForLightning()
	{
		Menu(5, "zeus");
		Player.InitUnit("apollo");
		OpenGod("Apollo");
		// An owned god goes into the first free slot, slot 1, in both Player.units and the row's
		// cell, and the list closes.
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "deploy", 60);
		Assert.Equal("apollo", Player.units[1].name);
		Assert.Equal("apollo", Cell(1).unit.name);
		Assert.Null(Layer<UnitListOverlay>());

		OpenGod("Zeus");
		// Removing zeus empties slot 0.
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "remove from the unit", 60);
		Assert.Null(Player.units[0]);
		Assert.Null(Layer<UnitListOverlay>());

		Player.AddLightning(30);
		OpenGod("Geryon");
		// With 30 lightning, unlocking Geryon puts it into the now free slot 0 and spends all 30.
		ClickRow(Puzzle<PuzzleUnitDetailOverlay>(), "unlock", 60);
		Assert.Equal("geryon", Player.units[0].name);
		Assert.Equal(0, Player.totalLightning);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewGodOpensTheDetailOfAGodInTheRowAndItsShareIsCapturedAndRecorded()
	{
		Menu(5, "zeus", "hera", "poseidon");
		GotGod("apollo");
		ClickGod(1);
		// Tapping god 1 in the row and then its detail button shows hera, not the new god.
		Click("OpenDetail(Clone)");
		Engine.Frames(60);
		var detail = Puzzle<PuzzleUnitDetailOverlay>();
		Assert.Equal("Hera", Text(detail, "UnitName"));
		ClickRow(detail, "Close", 60);

		string log = Logged(() => { Click("Share"); Engine.Frames(2); });
		// The share text names the new god and the screenshot path lies in the fixed folder, which
		// is why every test here shares one folder.
		Assert.Contains("SocialConnector: Share(I got Apollo in @playMUJO! #mujo, http://appstore.com/mujo, " + folder + "/share_ss.png)", log);
		Assert.True(Player.HasAchievement("first_share_when_collected_a_god"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageClearSharesAndThenAsksForAReviewThatLaterLeavesOpenAndRateCompletes()
	{
		Player.ResetStage(6);
		Menu(4, "zeus");
		var congratulations = ClearStage();
		// Sharing the stage clear logs a share naming stage 4 and records the share achievement.
		string log = Logged(() => ClickRow(congratulations, "Share", 60));
		Assert.Contains("SocialConnector: Share(I destroyed Stage 4 : Knight Pair in @playMUJO! #mujo", log);
		Assert.True(Player.HasAchievement("first_share_when_cleared_a_stage"));

		ClickRow(congratulations, "continue", 60);
		// After continue, the review prompt opens within 300 frames.
		Assert.True(Engine.FramesUntil(() => Layer<ReviewOverlay>() != null, 300));
		ClickRow(Layer<ReviewOverlay>(), "Later", 60);
		Assert.Null(Layer<ReviewOverlay>());
		PuzzleEvent.Clear();
		Player.RequestReview();
		// Later closes the prompt without settling it, so a later request still raises
		// RequestReview.
		Assert.Equal("RequestReview", PuzzleEvent.Shift()["name"]);

		((PuzzleEffectLayer)UnityEngine.Object.FindObjectOfType(typeof(PuzzleEffectLayer))).present_review();
		Engine.Frames(30);
		// present_review on the effect layer opens the prompt again. Rate opens the store page and
		// closes the prompt, and after that a request raises nothing.
		Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=com.example.mujo", Logged(() => ClickRow(Layer<ReviewOverlay>(), "Rate", 60)));
		Assert.Null(Layer<ReviewOverlay>());
		Player.RequestReview();
		Assert.Null(PuzzleEvent.Shift());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void RankingNeedsASignInAndExtraOpensTheCreditsAndTheJourneyWhoseStagesAnswerByState()
	{
		Player.ResetStage(6);
		Menu(5);
		Click("Ranking");
		Engine.Frames(30);
		// With no sign-in, the ranking shows a not-available message.
		Assert.Equal("Game Center is not available.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close", 60);

		Click("Extra");
		Engine.Frames(30);
		ClickRow(Layer<ExtraOverlay>(), "Credits", 60);
		// A row with an address opens it, one without does nothing.
		var credits = Layer<CreditsOverlay>();
		// Of three credit rows, the two with an address each log one OpenURL, and the row without
		// one logs none.
		string log = Logged(() => {
			ClickRow(credits, "Design\nAlex Morgan");
			ClickRow(credits, "Sound Design\nRobin Hale");
			ClickRow(credits, "Programming Assistance\nJamie Ortiz");
		});
		var opened = log.Split('\n').Where(l => l.StartsWith("OpenURL: ")).Select(l => l.Trim());
		Assert.Equal(new[] { "OpenURL: https://alex-morgan.example/", "OpenURL: http://jamie-ortiz.example/about" }, opened);
		ClickRow(credits, "Close", 60);
		Assert.Null(Layer<CreditsOverlay>());

		ClickRow(Layer<ExtraOverlay>(), "JOURNEY", 60);
		var journey = Layer<StageSelectOverlay>();
		// Stage 5 is the current stage, stage 8 lies beyond the reached stage 6, and stage 3 asks
		// for confirmation.
		ClickRow(journey, "Stage 5", 60);
		Assert.Equal("You are here.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close", 60);
		ClickRow(journey, "Stage 8", 60);
		Assert.Equal("Stage 8 is locked.", Message());
		ClickRow(Layer<MessageOverlay>(), "Close", 60);
		ClickRow(journey, "Stage 3", 60);
		Assert.StartsWith("Are you sure to want to go to Stage 3?", Message());
		ClickRow(Layer<ConfirmOverlay>(), "OK", 1);
		// OK loads AutoLogin on stage 3, while the reached stage stays 6.
		Assert.Equal("AutoLogin", Application.loadedLevelName);
		Assert.Equal(3, Player.stage);
		Assert.Equal(6, Player.maxStage);
		Assert.Empty(Engine.Errors);
	}
}
