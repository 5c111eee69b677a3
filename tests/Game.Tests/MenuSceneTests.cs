// The Menu scene as the start builds it, on the shipped master data: the header, the row of gods,
// their detail and skill menu, the stage clear, the rewards and the high score.
public class MenuSceneTests
{
	/// <summary>
	/// The layout point passed as the effect position to controller calls and events in these
	/// tests.
	/// </summary>
	static readonly Vector3 At = new Vector3(320, 900, 0);

	/// <summary>
	/// xUnit makes a new instance for each test, so Run runs before every test.
	/// </summary>
	public MenuSceneTests() { Run(); }

	[Fact]
	public void HeaderShowsTheMonsterItsDamageItsHealAndTheNextOne()
	{
		Menu(3, "zeus");
		Assert.Equal("HP 2,000", Text("HP"));
		// Stage 3's monster has 2,000 HP; 500 damage shows as 1,500 once 120 frames have passed.
		Controller().attack_monster(new List(), 0, 500, At);
		Engine.Frames(120);
		Assert.Equal("HP 1,500", Text("HP"));
		// A heal waits for the damage shown before it.
		Player.monster.hp += 100;
		// The heal is raised right after the damage and shows as 1,600 only after both have
		// played.
		PuzzleEvent.Push(new Hash { { "name", "MonsterHeal" }, { "hp", Player.monster.hp } });
		Engine.Frames(180);
		Assert.Equal("HP 1,600", Text("HP"));
		// Resetting to stage 4 while the scene runs updates the header to the new monster's 3,500
		// HP and the stage label.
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
		Assert.Equal("Lv.1", Text(Cell(0), "Level"));
		// The power label is atk in tenths of a percent, truncated: atk 0.3 gives (int)300 / 10 =
		// 30, shown as +30%.
		Assert.Equal("+" + ((int)(Player.units[0].atk * 1000) / 10f) + "%", Text(Cell(0), "Power/Label"));
		Controller().add_exp(new List(), 0, 5, At);
		Engine.Frames(120);
		// 5 exp leaves the bar just under half full.
		Assert.InRange(Cell(0).transform.Find("EXPMeter").localScale.x, 0.45f, 0.5f);
		Player.units[1].DoCoolDown();
		Engine.Frames(10);
		// The cooldown label shows the count after one DoCoolDown.
		Assert.Equal(Player.units[1].coolDownCount.ToString(), Text(Cell(1), "CoolDown"));
		// The bar fills up before the overlay opens, so the next level's bar must not lie on its way.
		Controller().add_exp(new List(), 0, 10, At);
		// The second 10 exp crosses a level. The overlay opens within 300 frames and shows Lv.1 →
		// Lv.2, while the cell reads Lv.2.
		Assert.True(Engine.FramesUntil(() => Puzzle<PuzzleUnitLevelupOverlay>() != null, 300));
		Engine.Frames(10);
		Assert.Equal("Lv.1 → Lv.2", Text(Puzzle<PuzzleUnitLevelupOverlay>(), "Level"));
		Assert.Equal("Lv.2", Text(Cell(0), "Level"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillMenuDetailShowsTheGodAndRemovesItFromTheRow()
	{
		Menu(1, "zeus", "hera");
		// Tapping god 1 opens its skill menu, and its detail button opens the detail overlay.
		ClickGod(1);
		Click("OpenDetail(Clone)");
		Engine.Frames(60);
		var detail = Puzzle<PuzzleUnitDetailOverlay>();
		Assert.Equal("Hera", Text(detail, "UnitName"));
		Assert.Contains("Level 1", Text(detail, "UnitComment"));
		// Removing clears the slot and the cell and closes the detail.
		ClickRow(detail, "remove from the unit", 60);
		Assert.Null(Player.units[1]);
		Assert.Null(Cell(1).unit);
		Assert.Null(Puzzle<PuzzleUnitDetailOverlay>());
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void SkillMenuUsesTheSkillForLightningOrTakesThePayPath()
	{
		Menu(4, "zeus", "hera");
		Player.AddLightning(2);
		ClickGod(0);
		// The skill menu offers four buttons when the skill can be used.
		foreach (string button in new[] { "UseSkillConfirm(Clone)", "OpenDetail(Clone)", "OpenGodList(Clone)", "UseSkillCancel(Clone)" })
			Assert.NotNull(GameObject.Find(button));
		Click("UseSkillConfirm(Clone)");
		Engine.Frames(60);
		// Zeus's skill spends both lightning and can't be used again at once.
		Assert.Equal(0, Player.totalLightning);
		Assert.False(Player.units[0].canUseSkill);
		// Hera's skill costs 1: none is left, so Use starts the pay SDK instead.
		Assert.True(Engine.FramesUntil(() => Controller().canUseSkill, 600));
		// Waits up to 600 frames for the controller to take skills again before opening hera's
		// menu.
		ClickGod(1);
		Assert.Contains("callAndroid(startPaySDK", Logged(() => Click("UseSkillConfirm(Clone)")));
		Assert.True(Player.units[1].canUseSkill);
		// While zeus cools down its menu has no Use.
		Engine.Frames(60);
		ClickGod(0);
		// A god still cooling down gets a menu without the use button but with its detail button.
		Assert.Null(GameObject.Find("UseSkillConfirm(Clone)"));
		Assert.NotNull(GameObject.Find("OpenDetail(Clone)"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void StageClearShattersTheMonsterCongratulatesShowsTheJourneyAndPlacesTheDrop()
	{
		Menu(3, "zeus");
		var congratulations = ClearStage();
		Assert.Equal("CONGRATULATIONS!", Text(congratulations, "Title"));
		// Stage 3 is Geryon's.
		Assert.Equal("Destroyed Stage 3 : Geryon", Text(congratulations, "Panel/MonsterName"));
		ClickRow(congratulations, "continue", 10);
		// Continue opens the journey, and the new god's overlay comes within 600 frames.
		Assert.NotNull(Layer<StageSelectOverlay>());
		Assert.True(Engine.FramesUntil(() => Puzzle<PuzzleNewUnitOverlay>() != null, 600));
		Engine.Frames(60);
		ClickRow(Puzzle<PuzzleNewUnitOverlay>(), "continue", 60);
		// Geryon goes into slot 1, the first free one.
		Assert.Equal("geryon", Player.units[1].name);
		Assert.Equal("geryon", Cell(1).unit.name);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void NewGodForAFullRowReplacesTheChosenOneOrIsDeclined()
	{
		Menu(1, "zeus", "hera", "poseidon");
		GotGod("apollo");
		Assert.Equal("choose a place", Text(Puzzle<PuzzleNewUnitOverlay>(), "ChooseAPlace/Label"));
		// Picking slot 2 and confirming replaces Poseidon there with Apollo.
		ClickGod(2);
		Click("ChangeConfirm(Clone)");
		Engine.Frames(30);
		ClickRow(Layer<ConfirmOverlay>(), "OK", 60);
		Assert.Equal("apollo", Player.units[2].name);
		Assert.Equal("apollo", Cell(2).unit.name);
		GotGod("ares");
		// Declining Ares and confirming leaves the row unchanged.
		ClickRow(Puzzle<PuzzleNewUnitOverlay>(), "decline", 30);
		ClickRow(Layer<ConfirmOverlay>(), "OK", 60);
		Assert.Null(Puzzle<PuzzleNewUnitOverlay>());
		Assert.Equal(new[] { "zeus", "hera", "apollo" }, Player.units.Select(u => u.name));
		// A BoxOpened event whose result is a weapon opens the new-weapon overlay.
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", At }, { "result", new Hash { { "item", "weapon" }, { "unit", "zeus" }, { "name", "sword" }, { "grade", 1 } } } });
		Engine.Frames(60);
		Assert.Equal("NEW WEAPON", Text(Puzzle<PuzzleNewWeaponOverlay>(), "Title"));
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void DailyRewardRefillsFromTheOldValueAndTheTapRewardBlinksTheStock()
	{
		Menu(4, "zeus");
		PuzzleEvent.Push(new Hash { { "name", "Reward" }, { "date", "2024-01-02" }, { "old_value", 2 }, { "lightning", 2 } });
		Player.AddTapReward(3);
		Engine.Frames(120);
		var daily = Puzzle<PuzzleDailyRewardOverlay>();
		// old_value 2 and lightning 2 light the sprites L_2 and L_3, while L_4 keeps its empty
		// sprite.
		Assert.Equal(new[] { "L_2", "L_3" }, daily.GetComponentsInChildren<UISprite>().Where(s => s.spriteName == "mark_lightning_l").Select(s => s.name));
		Assert.Equal("mark_lightning_base_l", daily.transform.Find("Lightning/L_4").GetComponent<UISprite>().spriteName);
		ClickRow(daily, "OK", 60);
		var reward = Puzzle<PuzzleRewardOverlay>();
		Assert.Equal("FREE LIGHTNINGS", Text(reward, "Title"));
		// A tap reward of 3 shows as x3. Receiving it blinks the stock's first mark and makes the
		// count read x 3.
		Assert.Equal("x3", Text(reward, "Amount"));
		ClickRow(reward, "receive", 20);
		Assert.NotEqual(Vector3.one, GameObject.Find("Lightning/L_0").transform.localScale);
		Assert.Equal("x 3", Text("Count"));
		Assert.Empty(Engine.Errors);
	}

	// A full bag of the Menu's board, drawn afresh: saboteurs are in it from the unlock stage on.
	[Fact]
	public void SaboteursFallFromTheirUnlockStageOn()
	{
		// The unlock stage is read from the master constants, and the loop checks the stage before
		// it and the unlock stage itself.
		int unlock = Convert.ToInt32(GameEnv.@const["saboteur_unlock_stage"]);
		foreach (int stage in new[] { unlock - 1, unlock }) {
			Menu(stage);
			PieceGenerator.Reset();
			// The bag's size is the sum of PuzzleStatus.data's values, so popping that many after
			// Reset draws the full bag once.
			int bag = PuzzleStatus.data.Values.Cast<object>().Sum(Convert.ToInt32);
			int saboteurs = Enumerable.Range(0, bag).Count(_ => PieceGenerator.Pop() == BasicPiece.SABOTEUR_COLOR_INDEX);
			// Before the unlock no saboteur is drawn; at the unlock the bag holds
			// drop_saboteur_min of them.
			Assert.Equal(stage < unlock ? 0 : Convert.ToInt32(GameEnv.@const["drop_saboteur_min"]), saboteurs);
		}
	}

	// A lone tile tapped, Destroy chosen: the arrow, whose sprite points up, flies at the tile facing it.
	[Fact]
	public void LightningArrowFacesTheTileItFliesAt()
	{
		Menu(Player.LIGHTNING_UNLOCK_STAGE, "zeus");
		Player.AddLightning(1);
		// Colour 7 is one the bag does not draw, so (3, 0) is a lone tile and the tap opens the
		// lightning menu.
		Piece.Find(3, 0).ChangeColor(7);
		Hold(3, 0, 2);
		Engine.Frames(19);
		Click("LightningDelete(Clone)");
		Engine.Frames(2);
		Transform arrow = GameObject.Find("LightningArrow(Clone)").transform;
		Vector3 start = arrow.localPosition;
		Engine.Frames(20);
		// facing is the arrow's up axis after its rotation. The arrow moves upward, and a positive
		// dot product of facing and heading means it points less than 90° off its path.
		Vector3 heading = arrow.localPosition - start, facing = arrow.localRotation * Vector3.up;
		Assert.True(heading.y > 0 && facing.x * heading.x + facing.y * heading.y > 0);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void UpButtonPushesTheBoardUpAndBlinksWhenAsked()
	{
		Menu(1, "zeus");
		Piece bottom = Piece.Find(0, 0);
		Click("BottomUp");
		// The button pushes the board: within 300 frames the piece from (0, 0) is at (0, 1).
		Assert.True(Engine.FramesUntil(() => Piece.Find(0, 1) == bottom, 300));
		PuzzleEvent.Push(new Hash { { "name", "FlashUpButton" } });
		Engine.Frames(3);
		// A FlashUpButton event drops the button's alpha below 1 within three frames.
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
		// The label counts up: 5 frames after the event it does not yet show the score, and 205
		// frames after it does.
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
		var extra = Layer<ExtraOverlay>();
		ClickRow(extra, "BGM");
		// The BGM row toggles mute on and then off.
		Assert.True(BgmEffector.isMute);
		ClickRow(extra, "BGM");
		Assert.False(BgmEffector.isMute);
		Click("Achievements");
		Engine.Frames(30);
		var rows = Layer<AchievementListOverlay>().GetComponentsInChildren<AchievementListCell>();
		// There is one row per master achievement. The only one added shows in the first row as
		// complete with its +1 lightning, and the rest are unachieved.
		Assert.Equal(GameEnv.masterAchievement.Count, rows.Length);
		Assert.Equal("complete", Text(rows[0], "Status"));
		Assert.Equal("+1", Text(rows[0], "Lightning"));
		Assert.All(rows.Skip(1), r => Assert.Equal("unachieved", Text(r, "Status")));
		Assert.Empty(Engine.Errors);
	}
}
