/*
 * Static balance formulas read tuning values from GameEnv.@const and tables from GameEnv, and draw
 * their randomness through RandomBelow. For drops, DropItem retries drop_item, which picks a row
 * by grade-weighted table_sample and grants it to Player or the units before returning a result
 * Hash. bottomUpTime is shared static state that bottomUpTimeScale reads.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Utils;
using UnityEngine;

[System.Serializable]
public partial class GameParam {
	public static float bottomUpTime;

    public static int bottomUpTimeMax { get { return RuntimeServices.UnboxInt32(GameEnv.@const["bottom_up_time"]); } }
    /// <summary>
    /// A float divided by an int gives a fraction, e.g. 15 of 30 gives 0.5; BottomUpMeter copies it
    /// into its x scale every frame.
    /// </summary>
    public static float bottomUpTimeScale { get { return bottomUpTime / bottomUpTimeMax; } }
    public static int warningStackSize { get { return 3; } }

	/*****************************
	 *		puzzle lv
	 *****************************/
    public static int PuzzleLv(int stack) {
	    // Integer division, so stack 25 gives level 2.
	    return stack / 10;
	}

	/*****************************
	 *		pop bomb
	 *****************************/
    public static bool IsPoppedBomb(int stage, int puzzle_lv, int bomb_count, List box_counts) {
		int unlock_stage = RuntimeServices.UnboxInt32(GameEnv.@const["bomb_unlock_stage"]);

		if(stage < unlock_stage)
			return false;

		int pop_bomb_count_max = RuntimeServices.UnboxInt32(GameEnv.@const["pop_bomb_count_max"]);
		if(bomb_count >= pop_bomb_count_max)
			return false;

		// Each box term is truncated to int as it is added, so a term below 1 adds nothing; lv 3,
		// co 2.0 and box_counts[0] 5 give 3 + 1.0 = 4.
		int index = puzzle_lv;
		float co;
		co = RuntimeServices.UnboxSingle(GameEnv.@const["pop_bomb_co_by_box0"]);
		index = (int)(index + co * 0.1f * RuntimeServices.UnboxInt32(box_counts[0]));
		co = RuntimeServices.UnboxSingle(GameEnv.@const["pop_bomb_co_by_box1"]);
		index = (int)(index + co * 0.1f * RuntimeServices.UnboxInt32(box_counts[1]));
		co = RuntimeServices.UnboxSingle(GameEnv.@const["pop_bomb_co_by_box2"]);
		index = (int)(index + co * 0.1f * RuntimeServices.UnboxInt32(box_counts[2]));
		// Clamping keeps the index inside masterPopBomb, so high levels reuse its last entry.
		index = UtilsModule.clamp(index, 0, GameEnv.masterPopBomb.Count - 1);
		int c = RuntimeServices.UnboxInt32(GameEnv.masterPopBomb[index]);
		return c > RandomBelow(1000);
	}

    public static bool IsPoppedBox(int free_slot_size) {
		int pop_box = Player.monster.popBox;
		float added_co = RuntimeServices.UnboxSingle(GameEnv.@const["pop_box_free_slot_co"]);
		// Each free slot adds pop_box_free_slot_co, e.g. popBox 100, 4 free slots and co 5.0 give
		// a threshold of 120.
		return pop_box + free_slot_size * added_co > RandomBelow(1000);
	}

	/*****************************
	 *		drop saboteur
	 *****************************/
    public static int DropSaboteurNum(int stage, int puzzle_lv) {
		int unlock_stage = RuntimeServices.UnboxInt32(GameEnv.@const["saboteur_unlock_stage"]);

		if(stage < unlock_stage)
			return 0;

		int min = RuntimeServices.UnboxInt32(GameEnv.@const["drop_saboteur_min"]);
		int max = RuntimeServices.UnboxInt32(GameEnv.@const["drop_saboteur_max"]);
		int active_lv = RuntimeServices.UnboxInt32(GameEnv.@const["drop_saboteur_lv"]);
		// e.g. lv 7, drop_saboteur_lv 3, min 0, max 3 gives 4, clamped to 3.
		return Mathf.Clamp(puzzle_lv - active_lv, min, max);
	}

	/*****************************
	 *		damage & atk
	 *****************************/
    public static int Stack2Score(int stack) {
		// The score is the square of the stack, so stack 4 scores 16.
		return stack * stack;
	}

    public static int AttackDamage(int score, float player_atk) {
		// The cast truncates toward zero, so 5 * 1.1 gives 5.
		return (int)(score * player_atk);
	}

    public static float PlayerAtk(Unit[] units) {
		// The base is 1.0, so an empty or all-null array gives 1.0.
		float atk = 1.0f;
		for(int i = 0, size = units.Length; i < size; i ++) {
			if(units[i] != null)
				atk += units[i].atk;
		}
		return atk;
	}

    public static float UnitAtk(float atk, int lv, int weapons_count) {
		float unit_co = RuntimeServices.UnboxSingle(GameEnv.@const["unit_atk_co"]);
		float weapon_atk = 0.1f;
		// weapon_atk stays 0.1 when the constant converts to false.
		if(RuntimeServices.ToBool(GameEnv.@const["weapon_atk"]))
			weapon_atk = RuntimeServices.UnboxSingle(GameEnv.@const["weapon_atk"]);

		// e.g. atk 2, lv 3, unit_co 0.5 and 2 weapons at 0.1 give 4 + 0.2 + 0.0001 = 4.2001.
		return atk * (1 + (lv - 1) * unit_co) + weapon_atk * weapons_count + 0.0001f;
	}


	/***************
	 *	item drop
	 ***************/
    public static Hash DropItem(int grade, List units, List all_unit_names) {
		Hash res = null;
		// drop_item returns null for a sample it cannot grant, so up to 200 samples are tried
		// before an error is logged and null returned; a successful attempt has already applied
		// its grant.
		for (int i = 0; i < 200; i++) {
			res = drop_item( grade, units, all_unit_names );
			if( res != null )
				return res;
		}

		UtilsModule.error("error: cannot find drop item!");
		return res;
	}

	public static Hash drop_item(int grade, List units, List all_unit_names) {
		// Row columns are 0 name, 1 type, 2 grade or amount, 3 owning unit; table_sample reads the
		// weights from column 4 + grade.
		var item = table_sample( GameEnv.masterDropItems, grade );
		var name = (string)item[0];
		var type = (string)item[1];
		var res_grade = RuntimeServices.UnboxInt32(item[2]);
		var unit = (string)item[3];

		if(type == "unit") {
			if(HasUnit( units, name )) {
				UtilsModule.puts("has " + name);
				return null;
			}
			return new Hash { { "item", "unit" }, { "name", name } };
		} else if(type == "weapon" || type == "helm") {
			if(! all_unit_names.Contains( unit )) {
				UtilsModule.puts("dont has " + unit);
				return null;
			}

			// Only weapons are checked for an existing copy of the same unit and grade; helms are
			// added unchecked.
			if(type == "weapon") {
				if(Player.HasWeapon( unit, res_grade )) {
					UtilsModule.puts("has " + unit + " already");
					return null;
				}
				Player.AddWeapon( unit, res_grade );
			}

			if(type == "helm")
				Player.AddHelm( unit, res_grade );

			return new Hash { { "item", type }, { "name", name }, { "unit", unit }, { "grade", res_grade } };
		} else if(type == "exp") {
			// For exp rows the grade column is the amount added to every unit.
			var exp = res_grade;
			foreach(Unit u in units)
				u.AddExp( exp );
			return new Hash { { "name", "ExpAddedAll" }, { "exp", exp } };
		} else if(type == "lightning") {
			Player.AddLightning( res_grade );
			return new Hash { { "item", "lightning" }, { "num", res_grade } };
		} else if(type == "empty") {
			return new Hash { { "item", "empty" } };
		}
		// An unknown type returns null, which DropItem treats as a rejected sample.
		UtilsModule.error("unknown name " + name);
		return null;
	}

    public static bool HasUnit(List units, string name) {
		foreach(Unit unit in units) {
			if(unit.name == name)
				return true;
		}
		return false;
	}

	/***************
	 *	helpers
	 ***************/
    public static List table_sample(List table, int idx) {
		// Weighted pick: weights 10, 30, 60 with r 35 give running totals 10 then 40, so the
		// second row is returned.
		int step;
		int total = 0;

		foreach(List l in table) {
			step = RuntimeServices.UnboxInt32(l[4 + idx]);
			total += step;
		}

		int current = 0;
		int r = RandomBelow(total);

		foreach(List l in table) {
			step = RuntimeServices.UnboxInt32(l[4 + idx]);
			current += step;
			if(r < current) {
				UtilsModule.PrintSerialized(l);
				return l;
			}
		}

		return null;
	}

    public static int RandomBelow(int size) {
		return UtilsModule.rand(size);
	}

    /// <summary>
    /// Lazily yields each entry of args.Units whose name equals args.Name, coercing non-Unit
    /// entries through RuntimeServices.Coerce and skipping nulls.
    /// </summary>
    internal sealed class HasUnitEnumerable : GenericGenerator<Unit>
    {
        private readonly HasUnitArgs args;

        public HasUnitEnumerable(HasUnitArgs args)
        {
            this.args = args;
        }

        public override IEnumerator<Unit> GetEnumerator()
        {
            foreach (object item in args.Units)
            {
                Unit unit = item as Unit ?? (Unit)RuntimeServices.Coerce(item, typeof(Unit));
                if (unit != null && unit.name == args.Name)
                    yield return unit;
            }
        }
    }
}
