/*
 * Turns game events into achievement awards: each public method tests one event value against
 * fixed thresholds or exact matches and passes the name of every achievement whose condition holds
 * to RecordAchievement, which forwards it to Player. The tiers are checked independently, so a
 * single large value earns every lower tier in the same call. Only DestroyedMonster looks its name
 * up in the master achievement table before recording.
 */
using System;
using System.Text;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class Achievement
{
	public static void DestroyedMonster(string monster_name)
	{
		// Spaces become underscores, so a monster named "Big Slime" gives the key
		// "destroyed_Big_Slime".
		string name = new StringBuilder("destroyed_").Append(monster_name).ToString().Replace(" ", "_");
		// Monsters without a matching entry in the master achievement table are ignored.
		if (GameEnv.masterAchievement != null && GameEnv.masterAchievement.ContainsKey(name)) RecordAchievement(name, true);
	}

	public static void SwordDamage(int damage)
	{

		RecordAchievement("collected_100_swords_in_a_time", 100 <= damage);

		RecordAchievement("collected_1_000_swords_in_a_time", 1000 <= damage);

		RecordAchievement("collected_10_000_swords_in_a_time", 10000 <= damage);

		RecordAchievement("collected_100_000_swords_in_a_time", 100000 <= damage);

		RecordAchievement("collected_1_000_000_swords_in_a_time", 1000000 <= damage);

		RecordAchievement("collected_10_000_000_swords_in_a_time", 10000000 <= damage);

		RecordAchievement("collected_25_000_000_swords_in_a_time", 25000000 <= damage);

		RecordAchievement("collected_50_000_000_swords_in_a_time", 50000000 <= damage);

		RecordAchievement("collected_75_000_000_swords_in_a_time", 75000000 <= damage);

		RecordAchievement("collected_100_000_000_swords_in_a_time", 100000000 <= damage);
	}

	public static void CollectedExp(int score)
	{

		RecordAchievement("collected_100_exp_in_a_time", 100 <= score);

		RecordAchievement("collected_1_000_exp_in_a_time", 1000 <= score);

		RecordAchievement("collected_10_000_exp_in_a_time", 10000 <= score);

		RecordAchievement("collected_100_000_exp_in_a_time", 100000 <= score);

		RecordAchievement("collected_1_000_000_exp_in_a_time", 1000000 <= score);

		RecordAchievement("collected_10_000_000_exp_in_a_time", 10000000 <= score);

		RecordAchievement("collected_25_000_000_exp_in_a_time", 25000000 <= score);

		RecordAchievement("collected_50_000_000_exp_in_a_time", 50000000 <= score);

		RecordAchievement("collected_75_000_000_exp_in_a_time", 75000000 <= score);

		RecordAchievement("collected_100_000_000_exp_in_a_time", 100000000 <= score);
	}

	public static void LostStackedPiece(int score)
	{

		RecordAchievement("lost_100_stacked_tile", 100 <= score);

		RecordAchievement("lost_1_000_stacked_tile", 1000 <= score);

		RecordAchievement("lost_10_000_stacked_tile", 10000 <= score);

		RecordAchievement("lost_100_000_stacked_tile", 100000 <= score);

		RecordAchievement("lost_1_000_000_stacked_tile", 1000000 <= score);

		RecordAchievement("lost_10_000_000_stacked_tile", 10000000 <= score);

		RecordAchievement("lost_25_000_000_stacked_tile", 25000000 <= score);

		RecordAchievement("lost_50_000_000_stacked_tile", 50000000 <= score);

		RecordAchievement("lost_75_000_000_stacked_tile", 75000000 <= score);

		RecordAchievement("lost_100_000_000_stacked_tile", 100000000 <= score);
	}

	public static void ChaindBombs(int count)
	{

		RecordAchievement("chained_3_bombs", 3 <= count);

		RecordAchievement("chained_6_bombs", 6 <= count);

		RecordAchievement("chained_12_bombs", 12 <= count);
	}

	public static void LevelUp(int lv)
	{
		// Recorded on every level-up regardless of lv; the tiers below need lv of at least 5, 10
		// or 20.
		RecordAchievement("first_level_up_a_god", true);

		RecordAchievement("first_level_5_a_god", 5 <= lv);

		RecordAchievement("first_level_10_a_god", 10 <= lv);

		RecordAchievement("first_level_20_a_god", 20 <= lv);
	}

	public static void FirstShare(string mode)
	{
		RecordAchievement("first_share_when_cleared_a_stage", mode == "cleared_a_stage");

		RecordAchievement("first_share_when_collected_a_god", mode == "collected_a_god");
	}

	public static void RecordAchievement(string name, bool is_achieved)
	{
		if (is_achieved) Player.AddAchievement(name);
	}
}
