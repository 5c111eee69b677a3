// The player's state on the shipped master data (stubs/GameServer/data/master.json).
public class ModelTests
{
	/// <summary>
	/// Each test starts a new run on a fresh prefs folder with the seed Run sets, so the random
	/// draws below repeat from run to run.
	/// </summary>
	public ModelTests() { Run(); }

	[Fact]
	public void SaveAndLoadKeepsTheGameAcrossRunsUntilResetAllData()
	{
		Assert.Equal("soldier", Player.monster.name);
		Assert.Single(Events("PictureStory"));
		// ResetStage(5) raises maxStage to 5; setting stage to 4 afterwards lowers only the
		// current stage, so both come back after the reload.
		Player.ResetStage(5);
		Player.stage = 4;
		Player.PlaceUnit(1, "hera");
		// Level 1 needs 10 exp (9 gives a scale of 0.9 in the cap test), so 12 makes this god
		// level 2 with 2 left over.
		Player.AddExp(1, 12);
		Player.AddWeapon("hera", 1);
		Player.AddLightning(7);
		Player.highScore = 123456UL;
		Player.highNumber = 81;
		Player.highSwordStack = 9;
		// Lowering pieceCount from 40 to 3 leaves the high mark at 40, because only the maximum
		// reached is kept.
		Player.pieceCount = 40;
		Player.pieceCount = 3;
		Player.AddAchievement("chained_3_bombs");
		SaveData.server_name_index = 1;
		Player.Save();
		// This god is placed after Save, yet it survives the reload, so placing is stored without
		// another Save; slot 0 was never filled and stays empty.
		Player.PlaceUnit(2, "zeus");

		// Reusing the same persistentDataPath makes the new run read what the previous run wrote,
		// like a restart of the game.
		Run(Application.persistentDataPath);
		Assert.Equal(4, Player.stage);
		Assert.Equal(5, Player.maxStage);
		// The monster is rebuilt from the saved stage 4, which holds knightdouble, and not from
		// maxStage.
		Assert.Equal("knightdouble", Player.monster.name);
		Assert.Null(Player.units[0]);
		Assert.Equal("zeus", Player.units[2].name);
		Assert.Equal(2, Player.units[1].lv);
		Assert.Equal(2, Player.units[1].exp);
		Assert.True(Player.HasWeapon("hera", 1));
		// The value is 9 rather than the 7 added, because achievement rewards, such as the 1 for a
		// first level-up, add to the stock.
		Assert.Equal(9, Player.lightning);
		Assert.Equal(123456UL, Player.highScore);
		Assert.Equal(new[] { 81, 9, 40 }, new[] { Player.highNumber, Player.highSwordStack, Player.highPieceCount });
		Assert.True(Player.HasAchievement("chained_3_bombs"));

		// This reset clears the server index as well, which the Lobby's debug reset in ServerTests
		// keeps.
		Player.ResetAllData();
		Assert.Equal(0, SaveData.server_name_index);
		Assert.Equal(0, Player.stage);
		Assert.Empty(Player.allUnits);
		Assert.All(Player.units, u => Assert.Null(u));
		Assert.Equal(0, Player.totalLightning);
		Assert.Equal(0UL, Player.highScore);
		Assert.False(Player.HasAchievement("chained_3_bombs"));
	}

	[Fact]
	public void StageProgressMeetsTheStagesMonsterWhichDiesOfDamage()
	{
		// The queue is cleared first, so the only MonsterNew left is the one ResetStage(3) raises.
		PuzzleEvent.Clear();
		Player.ResetStage(3);
		Hash met = Events("MonsterNew").Single();
		Monster geryon = Player.monster;
		Assert.Same(geryon, met["monster"]);
		Assert.Equal(new object[] { "geryon", 2000, 100, "geryon", "LB_TURN_3" }, new object[] { geryon.name, geryon.hp, geryon.heal, geryon.dropUnit, geryon.leaderBoardId });
		Assert.Equal(3, Player.maxStage);
		// 1500 of 2000 leaves 500; the next 600 overshoots, hp stops at 0, and that marks the
		// monster dead.
		geryon.Damage(1500);
		Assert.False(geryon.isDead);
		geryon.Damage(600);
		Assert.Equal(0, geryon.hp);
		Assert.True(geryon.isDead);

		// Changing stage alone keeps the old monster; EncounterMonster builds stage 4's monster
		// with 3500 hp.
		Player.stage += 1;
		Player.EncounterMonster();
		Assert.Equal("knightdouble", Player.monster.name);
		Assert.Equal(3500, Player.monster.hp);
		Player.ResetStage(9);
		Assert.True(Player.monster.isFinal);
		Assert.Equal(0, Player.monster.maxTurn);
	}

	[Fact]
	public void UnitsArePlacedGainLevelsAndCoolDownWithTurns()
	{
		// InitUnit records the god in allUnits at level 1, but HasUnit counts it only once it is
		// placed in a slot.
		Player.InitUnit("zeus");
		Assert.Equal(1, RuntimeLv("zeus"));
		Assert.False(Player.HasUnit("zeus"));
		Player.PlaceUnit(0, "zeus");
		Player.PlaceUnit(1, "hera");
		Assert.False(Player.isUnitSlotFull);
		Assert.False(Player.AddExp(2, 50));
		// A god holds one slot at most, so moving hera to slot 2 empties slot 1.
		Player.PlaceUnit(2, "hera");
		Assert.Null(Player.units[1]);
		Player.PlaceUnit(1, "apollo");
		Assert.True(Player.isUnitSlotFull);
		Assert.Same(Player.units[2], Player.FindUnitHasSkill("cool_down"));
		Assert.Null(Player.FindUnitHasSkill("love_bomb"));

		PuzzleEvent.Clear();
		// 45 exp from level 1 breaks down as 10 to reach level 2 and 30 to reach level 3, leaving
		// 5 of the 60 that level 3 needs; the new level is mirrored into the allUnits hash.
		Assert.True(Player.AddExp(0, 45));
		Assert.Equal(3, Player.units[0].lv);
		Assert.Equal(5, Player.units[0].exp);
		Assert.Equal(60, Player.units[0].maxExp);
		Assert.Equal(3, RuntimeLv("zeus"));
		// Two levels gained raise a single achievement, and it pays the 1 lightning checked next.
		Hash got = Events("Achievement").Single();
		Assert.Equal("first_level_up_a_god", got["id"]);
		Assert.Equal(1, Player.lightning);

		Unit zeus = Player.units[0];
		// DoCoolDown starts the count at maxCoolDownCount, 5 here. Hera's cool_down skill takes
		// one off, and four turns bring the count to zero.
		zeus.DoCoolDown();
		Assert.Equal(5, zeus.coolDownCount);
		Assert.False(zeus.canUseSkill);
		UnitSkill.skill_cool_down(Player.units[2]);
		Assert.Equal(4, zeus.coolDownCount);
		for (int i = 0; i < 4; i++) zeus.AddTurn();
		Assert.True(zeus.canUseSkill);
		zeus.DoCoolDown();
		Player.ResetCoolDown();
		Assert.True(zeus.canUseSkill);
		// Emptying the slot with null unplaces the god but keeps its entry in allUnits.
		Player.PlaceUnit(0, null);
		Assert.False(Player.HasUnit("zeus"));
		Assert.True(Player.allUnits.ContainsKey("zeus"));
	}

	/// <summary>
	/// The god's level is stored boxed in its allUnits hash, so it is unboxed through the Boo
	/// runtime.
	/// </summary>
	static int RuntimeLv(string name)
	{
		return Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Hash)Player.allUnits[name])["lv"]);
	}

	[Fact]
	public void LightningDailyRewardRefillsTheFreeStockAndUnlocksAtStage4()
	{
		Assert.False(Player.isLightningUnlocked);
		Player.PushReward();
		Hash reward = Events("Reward").Single();
		Assert.Equal(0, reward["old_value"]);
		Assert.Equal(5, reward["lightning"]);
		Player.PushReward();
		Assert.Empty(Events("Reward"));
		Player.AddLightning(2);
		// Spending 6 of 7 takes the 5 free ones first and then 1 of the 2 added, leaving 0 free
		// and 1 in total.
		Player.UseLightning(6);
		Assert.Equal(new[] { 0, 1, 1 }, new[] { Player.freeLightning, Player.lightning, Player.totalLightning });

		Hash saved = SaveData.playerData;
		// Backdating reward_date and reloading makes the reward due again, refilling the free
		// stock: 1 + 5 = 6.
		saved["reward_date"] = "2000-01-01";
		SaveData.playerData = saved;
		Player.Load();
		Player.PushReward();
		Assert.Equal(5, Events("Reward").Single()["lightning"]);
		Assert.Equal(6, Player.totalLightning);

		// Lightning unlocks at stage 4 and stays unlocked after going back to stage 1.
		Player.ResetStage(3);
		Assert.False(Player.isLightningUnlocked);
		Player.ResetStage(4);
		Assert.True(Player.isLightningUnlocked);
		Player.ResetStage(1);
		Assert.True(Player.isLightningUnlocked);
	}

	[Fact]
	public void UseLightningWithTooLittleStockSpendsNothingAndAsksForMore()
	{
		Player.AddLightning(1);
		PuzzleEvent.Clear();
		// A request for more than the stock is refused whole: nothing is spent, and NoLightning is
		// queued.
		Player.UseLightning(2);
		Assert.Equal(1, Player.totalLightning);
		Assert.Single(Events("NoLightning"));
	}

	[Fact]
	public void LevelsStopAtTheCapWhereCooldownIsShortest()
	{
		Player.PlaceUnit(0, "zeus");
		Unit zeus = Player.units[0];
		Assert.Equal(5, zeus.maxCoolDownCount);
		PuzzleEvent.Clear();
		// 9 of the 10 exp needed at level 1 gives a scale of 0.9 without a level-up.
		zeus.AddExp(9);
		Assert.Equal(1, zeus.lv);
		Assert.Equal(0.9f, zeus.expScale, 3);
		// Any surplus stops at level 20, where exp and maxExp read 0 and the cool-down drops from
		// 5 to 2. The achievements for levels 2, 5, 10 and 20 come in that order.
		zeus.AddExp(1000000);
		Assert.Equal(20, zeus.lv);
		Assert.True(zeus.isLevelMax);
		Assert.Equal(new[] { 0, 0 }, new[] { zeus.exp, zeus.maxExp });
		Assert.Equal(1f, zeus.expScale);
		Assert.Equal(2, zeus.maxCoolDownCount);
		Assert.Equal(new[] { "first_level_up_a_god", "first_level_5_a_god", "first_level_10_a_god", "first_level_20_a_god" },
			Events("Achievement").Select(h => (string)h["id"]));
		zeus.AddExp(100);
		Assert.Equal(20, zeus.lv);
	}

	[Fact]
	public void AttackGrowsWithLevelAndWeapons()
	{
		Assert.Equal(1f, Player.atk);
		Player.PlaceUnit(0, "zeus");
		Assert.Equal(1.2f, Player.atk, 3);
		// Owning grade 2 does not imply grade 1. The weapon adds 0.1, making 0.3 at level 1.
		Player.AddWeapon("zeus", 2);
		Assert.True(Player.HasWeapon("zeus", 2));
		Assert.False(Player.HasWeapon("zeus", 1));
		Assert.Equal(0.3f, Player.units[0].atk, 3);
		// 40 exp takes zeus from level 1 to 3 (10 + 30), raising his level part from 0.2 to 0.24;
		// ares then adds 0.25 to the total.
		Player.AddExp(0, 40);
		Assert.Equal(0.24f + 0.1f, Player.units[0].atk, 3);
		Player.PlaceUnit(1, "ares");
		Assert.Equal(1f + 0.34f + 0.25f, Player.atk, 3);
	}

	[Fact]
	public void AnAchievementPaysOnlyOnce()
	{
		// The repeated call pays nothing. A chain of 6 earns two achievements worth 4 in total,
		// and only after ResetAchievements does a chain of 3 pay its 1 again.
		Achievement.ChaindBombs(6);
		Achievement.ChaindBombs(6);
		Assert.Equal(4, Player.lightning);
		Assert.Equal(2, Events("Achievement").Count);
		Player.ResetAchievements();
		Achievement.ChaindBombs(3);
		Assert.Equal(5, Player.lightning);
	}

	[Fact]
	public void DropTableSamplesByGradeWeightAndGrantsOnlyWhatThePlayerCanTake()
	{
		// 2000 draws at grade 1 only return rows whose sixth column is positive, so hera turns up
		// and eros never does.
		List table = GameEnv.masterDropItems;
		var seen = new System.Collections.Generic.HashSet<string>();
		for (int i = 0; i < 2000; i++) {
			List row = GameParam.table_sample(table, 1);
			Assert.True(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(row[5]) > 0);
			seen.Add((string)row[0]);
		}
		Assert.Contains("hera", seen);
		Assert.DoesNotContain("eros", seen);

		Player.PlaceUnit(0, "zeus");
		Player.PlaceUnit(1, "hera");
		var weapons = new System.Collections.Generic.List<string>();
		for (int i = 0; i < 300; i++) {
			// Over 300 drops, weapons come once per unit and grade, hera is never handed out again
			// as a unit, and exp raises both placed gods alike.
			Hash r = GameParam.DropItem(3, new List(new object[] { Player.units[0], Player.units[1] }), new List(Player.allUnits.Keys));
			if (Equals(r["item"], "weapon")) weapons.Add(r["unit"] + "/" + r["grade"]);
			if (Equals(r["item"], "unit")) Assert.NotEqual("hera", r["name"]);
		}
		Assert.Equal(new[] { "hera/1", "zeus/1", "zeus/2" }, weapons.OrderBy(w => w));
		Assert.True(Player.units[0].lv > 1);
		Assert.Equal(Player.units[0].lv, Player.units[1].lv);
	}

	[Fact]
	public void BombsBoxesAndSaboteursFollowStageAndLevel()
	{
		var no_box = new List(new object[] { 0, 0, 0 });
		int bombs = 0, early = 0, full = 0, first_row = 0;
		for (int i = 0; i < 1000; i++) {
			// No bombs pop with 1 as the first argument, 3 as the third, or 0 as the second
			// without boxes; otherwise 200 to 300 of 1000 calls pop one.
			if (GameParam.IsPoppedBomb(1, 10, 0, no_box)) early++;
			if (GameParam.IsPoppedBomb(2, 10, 3, no_box)) full++;
			if (GameParam.IsPoppedBomb(2, 0, 0, no_box)) first_row++;
			if (GameParam.IsPoppedBomb(2, 10, 0, no_box)) bombs++;
		}
		Assert.Equal(new[] { 0, 0, 0 }, new[] { early, full, first_row });
		Assert.InRange(bombs, 200, 300);
		// With 15 in the box list's third entry, even a 0 second argument pops a bomb in 50 to 150
		// of 1000 calls.
		int boxed = Enumerable.Range(0, 1000).Count(i => GameParam.IsPoppedBomb(2, 0, 0, new List(new object[] { 0, 0, 15 })));
		Assert.InRange(boxed, 50, 150);

		Assert.Equal(0, Player.monster.popBox);
		// An argument of 0 never pops a box; after ResetStage(1), an argument of 4 pops one in 60
		// to 140 of 1000 calls.
		Assert.Equal(0, Enumerable.Range(0, 500).Count(i => GameParam.IsPoppedBox(0)));
		Player.ResetStage(1);
		int boxes = Enumerable.Range(0, 1000).Count(i => GameParam.IsPoppedBox(4));
		Assert.InRange(boxes, 60, 140);

		// Saboteurs drop only at stage 3 here, growing with the second argument: 1, 2, then 3 at
		// 20.
		Assert.Equal(0, GameParam.DropSaboteurNum(2, 9));
		Assert.Equal(new[] { 1, 2, 3 }, new[] { GameParam.DropSaboteurNum(3, 1), GameParam.DropSaboteurNum(3, 4), GameParam.DropSaboteurNum(3, 20) });
	}
}
