/*
 * Holds the player's progress, deployed and owned units, equipment grades, lightning stock and
 * records as static state shared across the game. Load rebuilds that state from
 * SaveData.playerData and creates the current monster. Save writes the same keys back and stamps
 * the version. Many setters call Save themselves, but AddWeapon, AddHelm, PushReward and
 * ResetAchievements leave saving to a later Save. Game happenings such as a new monster, rewards
 * and shortages reach the UI as hashes pushed to PuzzleEvent.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;
using Util;
using Utils;

/// <summary>
/// The player's whole state. Load needs the master data; Save writes it to SaveData.
/// </summary>
[System.Serializable]
public class Player
{
	/// <summary>
	/// Save stamps this into SaveData.version, and Load throws away saved data stamped with any
	/// other value.
	/// </summary>
	public const int VERSION = 1;
	/// <summary>
	/// This is the length of the units array; Load ignores saved slot entries beyond this count.
	/// </summary>
	public const int UNIT_SLOT_SIZE = 3;
	/// <summary>
	/// PushReward sets the free stock to this value rather than adding it.
	/// </summary>
	public const int FREE_LIGHTNING_MAX = 5;
	/// <summary>
	/// Compared with maxStage, not the current stage, so going back to an earlier stage keeps
	/// lightning unlocked.
	/// </summary>
	public const int LIGHTNING_UNLOCK_STAGE = 4;
	public const int REVIEW_STAGE = 3;

	/// <summary>
	/// These static fields are the live state; Save copies their values into one Hash under fixed
	/// keys, and Load reads the same keys back.
	/// </summary>
	[System.NonSerialized]
	protected static bool is_loaded;
	[System.NonSerialized]
	protected static Monster _monster;
	[System.NonSerialized]
	protected static Unit[] _units = new Unit[UNIT_SLOT_SIZE];
	/// <summary>
	/// Keyed by unit name; each value is the Hash a Unit is built from and that ResetCoolDown
	/// edits.
	/// </summary>
	[System.NonSerialized]
	protected static Hash all_units = new Hash();
	[System.NonSerialized]
	protected static Hash _weapons = new Hash();
	[System.NonSerialized]
	protected static Hash _helms = new Hash();
	[System.NonSerialized]
	protected static int _lightning;
	[System.NonSerialized]
	protected static int free_lightning;
	/// <summary>
	/// Holds the last reward day as a local "yyyy-MM-dd" string; PushReward compares today's string
	/// against it.
	/// </summary>
	[System.NonSerialized]
	protected static string reward_date;
	/// <summary>
	/// Only the high value is written by Save, so the current count starts at zero after each Load.
	/// </summary>
	[System.NonSerialized]
	protected static int piece_count;
	[System.NonSerialized]
	protected static int high_piece_count;
	[System.NonSerialized]
	protected static List achievements = new List();
	[System.NonSerialized]
	protected static bool is_review_completed;
	[System.NonSerialized]
	protected static string platform_language;
	[System.NonSerialized]
	protected static string country_code;

	[System.NonSerialized]
	public static int stage;
	[System.NonSerialized]
	public static int maxStage;
	[System.NonSerialized]
	public static bool isTester;
	[System.NonSerialized]
	public static ulong highScore;
	[System.NonSerialized]
	public static int highNumber;
	[System.NonSerialized]
	public static int highSwordStack;
	[System.NonSerialized]
	public static bool isPausing;
	[System.NonSerialized]
	public static bool isStoryMode;
	[System.NonSerialized]
	public static string gameCenterName;
	[System.NonSerialized]
	public static string debugCurrentLanguage;

	/*****************************
	 *		load & save
	 *****************************/
	public static bool isLoaded { get { return is_loaded; } }

	/// <summary>
	/// Data saved under another version starts afresh; a fresh player meets the first monster with
	/// its events.
	/// </summary>
	public static void Load()
	{
		Hash data = SaveData.version == VERSION ? SaveData.playerData : new Hash();
		// This is decided before any defaults are read, so only data with no "stage" key counts as
		// fresh, including data rejected for its version.
		bool is_fresh = !data.ContainsKey("stage");
		stage = UtilModule.int_of(data, "stage");
		maxStage = UtilModule.int_of(data, "max_stage");
		// A missing or non-Hash entry falls back to an empty Hash, so later lookups never run on
		// null.
		all_units = data["units"] as Hash ?? new Hash();
		_weapons = data["weapons"] as Hash ?? new Hash();
		_helms = data["helms"] as Hash ?? new Hash();
		// A new array is made so that slots from an earlier load are cleared even when the saved
		// list is shorter.
		_units = new Unit[UNIT_SLOT_SIZE];
		List slots = data["unit_slots"] as List ?? new List();
		for (int i = 0; i < slots.Count && i < UNIT_SLOT_SIZE; i++) {
			string name = slots[i] as string;
			// Save writes null for an empty slot, so a non-string entry leaves that slot empty.
			if (name != null)
				_units[i] = new Unit(all_units[name] as Hash);
		}
		_lightning = UtilModule.int_of(data, "lightning");
		free_lightning = UtilModule.int_of(data, "free_lightning");
		reward_date = data["reward_date"] as string;
		// The score is saved as a string because it is a ulong; Convert.ToString lets a numeric
		// value parse as well.
		highScore = data.ContainsKey("high_score") ? ulong.Parse(Convert.ToString(data["high_score"])) : 0;
		highNumber = UtilModule.int_of(data, "high_number");
		highSwordStack = UtilModule.int_of(data, "high_sword_stack");
		high_piece_count = UtilModule.int_of(data, "high_piece_count");
		achievements = data["achievements"] as List ?? new List();
		is_review_completed = RuntimeServices.ToBool(data["is_review_completed"]);
		isTester = RuntimeServices.ToBool(data["is_tester"]);
		is_loaded = true;
		// Only a fresh player goes through EncounterMonster and its events; a returning player
		// gets the monster for the saved stage with no events.
		if (is_fresh)
			EncounterMonster();
		else
			_monster = new Monster(stage);
	}

	public static void Save()
	{
		List slots = new List();
		// Each slot is written as a unit name, or as null when empty, which is the form Load
		// expects.
		for (int i = 0; i < _units.Length; i++)
			slots.Add(_units[i] == null ? null : _units[i].name);
		Hash data = new Hash();
		data["stage"] = stage;
		data["max_stage"] = maxStage;
		data["units"] = all_units;
		data["unit_slots"] = slots;
		data["weapons"] = _weapons;
		data["helms"] = _helms;
		data["lightning"] = _lightning;
		data["free_lightning"] = free_lightning;
		data["reward_date"] = reward_date;
		// Stored as text and read back with ulong.Parse in Load.
		data["high_score"] = highScore.ToString();
		data["high_number"] = highNumber;
		data["high_sword_stack"] = highSwordStack;
		data["high_piece_count"] = high_piece_count;
		data["achievements"] = achievements;
		data["is_review_completed"] = is_review_completed;
		data["is_tester"] = isTester;
		SaveData.playerData = data;
		SaveData.version = VERSION;
	}

	/// <summary>
	/// Wipes every saved value, the server index included, and starts afresh.
	/// </summary>
	public static void ResetAllData()
	{
		// Load runs right after the wipe, so the static fields are rebuilt instead of keeping
		// values from before it.
		PlayerPrefs.DeleteAll();
		Load();
	}

	/*****************************
	 *		platform
	 *****************************/
	public static void InitAccessPoint()
	{
		int size = ServerConnection.servers.Count;
		// A double modulo keeps the index in range even when the saved value is negative. With
		// size 3, an index of -1 gives (-1 + 3) % 3 = 2, and an index of 7 gives 1.
		int index = (SaveData.server_name_index % size + size) % size;
		ServerConnection.server_name = (string)ServerConnection.servers[index];
	}

	public static void InitPlatformStatus()
	{
		// Read once here; currentLanguage returns this cached value unless the debug override is
		// set.
		platform_language = PlatformStatus.CurrentLanguage();
		country_code = PlatformStatus.CountryCode();
	}

	public static string currentLanguage
	{
		// A non-empty debug language takes precedence over the platform language.
		get { return string.IsNullOrEmpty(debugCurrentLanguage) ? platform_language : debugCurrentLanguage; }
	}

	/// <summary>
	/// No device is reached here; the call is only logged.
	/// </summary>
	public static void callAndroid(string method, string arg)
	{
		UtilsModule.puts("callAndroid(" + method + ", " + arg + ")");
	}

	/*****************************
	 *		progress
	 *****************************/
	public static Monster monster { get { return _monster; } }

	/// <summary>
	/// A picture story listed for the stage in the master is shown before the fight.
	/// </summary>
	public static void EncounterMonster()
	{
		_monster = new Monster(stage);
		PuzzleEvent.Push(new Hash { { "name", "MonsterNew" }, { "monster", _monster }, { "stage", stage } });
		// The master is looked up with the stage as a string key; a stage with no entry shows no
		// story.
		Hash story = GameEnv.masterPictureStories[stage.ToString()] as Hash;
		if (story != null) {
			isStoryMode = true;
			// Only a "cutin" type selects the cutin picture; every other type plays the full
			// story.
			string name = RuntimeServices.EqualityOperator(story["type"], "cutin") ? "PictureCutin" : "PictureStory";
			PuzzleEvent.Push(new Hash { { "name", name }, { "images", story["images"] } });
		}
	}

	public static void ResetStage(int s)
	{
		stage = s;
		// maxStage only ever rises, so replaying an earlier stage does not lower it.
		if (s > maxStage)
			maxStage = s;
		EncounterMonster();
		// Clears the cooldown of every owned unit, not only the deployed ones, before saving.
		ResetCoolDown();
		Save();
	}

	/// <summary>
	/// Once a day the free lightning stock is filled up.
	/// </summary>
	public static void PushReward()
	{
		string today = DateTime.Now.ToString("yyyy-MM-dd");
		// Calling it again on the same day changes nothing. The new date is not saved here.
		if (reward_date == today)
			return;
		reward_date = today;
		int old_value = free_lightning;
		free_lightning = FREE_LIGHTNING_MAX;
		// "lightning" is the amount actually added: an old value of 2 yields 3.
		PuzzleEvent.Push(new Hash { { "name", "Reward" }, { "date", today }, { "old_value", old_value }, { "lightning", FREE_LIGHTNING_MAX - old_value } });
	}

	public static void RequestReview()
	{
		// Asks only once the player has reached REVIEW_STAGE and only until CompleteRequestReview
		// has been called.
		if (!is_review_completed && stage >= REVIEW_STAGE)
			PuzzleEvent.Push(new Hash { { "name", "RequestReview" } });
	}

	public static void CompleteRequestReview()
	{
		is_review_completed = true;
		Save();
	}

	/*****************************
	 *		units
	 *****************************/
	/// <summary>
	/// Deployed units by slot; an empty slot is null.
	/// </summary>
	public static Unit[] units { get { return _units; } }

	/// <summary>
	/// Owned units: name => Hash of the unit's saved values.
	/// </summary>
	public static Hash allUnits { get { return all_units; } }

	/// <summary>
	/// name => List of weapon grades by slot; a slot at 0 is empty.
	/// </summary>
	public static Hash weapons { get { return _weapons; } }

	public static Hash helms { get { return _helms; } }

	public static bool isUnitSlotFull
	{
		get {
			// True only when no slot is null.
			foreach (Unit unit in _units) {
				if (unit == null)
					return false;
			}
			return true;
		}
	}

	public static float atk { get { return GameParam.PlayerAtk(_units); } }

	public static void InitUnit(string name)
	{
		// An owned unit keeps its level, exp and cooldown; only a new name gets the starting
		// values.
		if (all_units.ContainsKey(name))
			return;
		all_units[name] = new Hash { { "name", name }, { "lv", 1 }, { "exp", 0 }, { "cool_down", 0 } };
		Save();
	}

	/// <summary>
	/// A null name empties the slot. A unit sits in one slot at most: placing it again moves it.
	/// </summary>
	public static void PlaceUnit(int slot, string name)
	{
		if (name == null) {
			_units[slot] = null;
		} else {
			InitUnit(name);
			// Clears any other slot holding this unit first. Placing a unit from slot 0 into slot
			// 2 leaves slot 0 empty.
			for (int i = 0; i < _units.Length; i++) {
				if (_units[i] != null && _units[i].name == name)
					_units[i] = null;
			}
			// Builds a new Unit from the stored Hash, so whatever unit was in the slot before is
			// simply replaced.
			_units[slot] = new Unit(all_units[name] as Hash);
		}
		Save();
	}

	/// <summary>
	/// True when the unit is deployed in a slot.
	/// </summary>
	public static bool HasUnit(string name)
	{
		foreach (Unit unit in _units) {
			if (unit != null && unit.name == name)
				return true;
		}
		return false;
	}

	public static Unit FindUnitHasSkill(string skill)
	{
		// Returns the first match in slot order, or null when no deployed unit has the skill.
		foreach (Unit unit in _units) {
			if (unit != null && unit.master.skill == skill)
				return unit;
		}
		return null;
	}

	public static bool AddExp(int slot, int exp)
	{
		Unit unit = _units[slot];
		// Returns false for an empty slot, so the caller can tell that no exp was given.
		if (unit == null)
			return false;
		unit.AddExp(exp);
		return true;
	}

	public static void ResetCoolDown()
	{
		foreach (object unit in all_units.Values)
			((Hash)unit)["cool_down"] = 0;
	}

	public static bool HasWeapon(string unit, int grade)
	{
		List slots = _weapons[unit] as List;
		// Grades are 1-based, and a slot counts as owned only when its value is above 0. Grade 2
		// checks slots[1].
		return slots != null && grade - 1 < slots.Count && RuntimeServices.UnboxInt32(slots[grade - 1]) > 0;
	}

	public static void AddWeapon(string unit, int grade)
	{
		set_grade(_weapons, unit, grade);
	}

	public static void AddHelm(string unit, int grade)
	{
		set_grade(_helms, unit, grade);
	}

	protected static void set_grade(Hash items, string unit, int grade)
	{
		List slots = items[unit] as List;
		if (slots == null)
			items[unit] = slots = new List();
		// Pads the list with zeros up to the grade and stores the grade at grade - 1. An empty
		// list given grade 3 becomes [0, 0, 3].
		while (slots.Count < grade)
			slots.Add(0);
		slots[grade - 1] = grade;
	}

	/*****************************
	 *		lightning
	 *****************************/
	/// <summary>
	/// Bought or rewarded lightning.
	/// </summary>
	public static int lightning { get { return _lightning; } }

	/// <summary>
	/// The daily stock, spent before the bought lightning.
	/// </summary>
	public static int freeLightning { get { return free_lightning; } }

	public static int totalLightning { get { return _lightning + free_lightning; } }

	public static bool isLightningUnlocked { get { return maxStage >= LIGHTNING_UNLOCK_STAGE; } }

	public static void AddLightning(int n)
	{
		_lightning += n;
		Save();
	}

	/// <summary>
	/// Too little stock spends nothing and asks for more.
	/// </summary>
	public static void UseLightning(int n)
	{
		// With too little stock nothing is spent; a NoLightning event is pushed instead.
		if (totalLightning < n) {
			PuzzleEvent.Push(new Hash { { "name", "NoLightning" } });
			return;
		}
		// Free lightning is spent first. Spending 4 with 3 free and 10 bought leaves 0 free and 9
		// bought.
		int free = Mathf.Min(n, free_lightning);
		free_lightning -= free;
		_lightning -= n - free;
		Save();
	}

	public static void AddTapReward(int n)
	{
		AddLightning(n);
		PuzzleEvent.Push(new Hash { { "name", "TapReward" }, { "lightning", n } });
	}

	/*****************************
	 *		records
	 *****************************/
	public static int pieceCount
	{
		get { return piece_count; }
		set {
			piece_count = value;
			// Raising the current count raises the saved high too; lowering it leaves the high as
			// it was.
			if (piece_count > high_piece_count)
				high_piece_count = piece_count;
		}
	}

	public static int highPieceCount { get { return high_piece_count; } }

	public static bool HasAchievement(string id)
	{
		return achievements.Contains(id);
	}

	/// <summary>
	/// Each achievement is recorded once and pays its points in lightning.
	/// </summary>
	public static void AddAchievement(string id)
	{
		// A repeated id is ignored, so its points are paid only once.
		if (achievements.Contains(id))
			return;
		achievements.Add(id);
		Hash master = GameEnv.masterAchievement[id] as Hash;
		// An id with no master entry is still recorded, and pays 0; AddLightning then saves the
		// new list.
		int point = master == null ? 0 : RuntimeServices.UnboxInt32(master["point"]);
		AddLightning(point);
		PuzzleEvent.Push(new Hash { { "name", "Achievement" }, { "id", id }, { "lightning", point } });
	}

	public static void ResetAchievements()
	{
		// Not saved here; the cleared list is written only by the next Save.
		achievements = new List();
	}
}
