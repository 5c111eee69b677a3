/*
 * Runs a unit's active skill on the puzzle board. Use checks that the board is stable, that the
 * unit is off cooldown and that enough lightning is held. It then looks up the skill by the unit
 * master's skill name, runs it, starts the cooldown, spends the cost and packs the board. Most
 * skills scan the grid with pieces_each, change, damage or delete pieces, and push a Skill event
 * through notify. Deleting skills leave a delay in the shared pack_wait_time, which pack consumes
 * and resets.
 */
using CompilerGenerated;
using System.Collections.Generic;
using System;
using Boo.Lang;
using UnityEngine;
using Util;
using Utils;

[Serializable]
public class UnitSkill : BaconMonoBehaviour
{
	/// <summary>
	/// The object is looked up by name on every access and not cached, so each use searches the
	/// scene.
	/// </summary>
	public static PuzzleController puzzleController
	{
		get
		{
			return (PuzzleController)GameObject.Find("PuzzleController").GetComponent(typeof(PuzzleController));
		}
	}
	protected static float DAMAGE_WAIT_TIME = 0.37f;
	protected static float DELETE_WAIT_TIME = 0.37f;
	protected static float CHANGE_WAIT_TIME = 0.38f;
	/// <summary>
	/// Shared between a skill and the pack call after it: deleting skills set it, and pack passes
	/// it on and resets it to 0, so skills that never set it pack with no delay.
	/// </summary>
	protected static float pack_wait_time;

	/// <summary>
	/// Keys are the skill names stored on unit masters. Each entry wraps a one-argument method in
	/// SkillFunction so it can be invoked through ICallable.
	/// </summary>
	protected static Hash skill_functions = new Hash
	{
		{ "delete_bomb", new SkillFunction(skill_delete_bomb) },
		{ "add_turn", new SkillFunction(skill_add_turn) },
		{ "cool_down", new SkillFunction(skill_cool_down) },
		{ "shuffle", new SkillFunction(skill_shuffle) },
		{ "shuffle_bomb", new SkillFunction(skill_shuffle_bomb) },
		{ "change_color", new SkillFunction(skill_change_color) },
		{ "sword_to_exp", new SkillFunction(skill_sword_to_exp) },
		{ "exp_to_sword", new SkillFunction(skill_exp_to_sword) },
		{ "any_to_box", new SkillFunction(skill_any_to_box) },
		{ "delete_saboteur", new SkillFunction(skill_delete_saboteur) },
		{ "saboteur_to_box_or_bomb", new SkillFunction(skill_saboteur_to_box_or_bomb) },
		{ "bomb_to_saboteur", new SkillFunction(skill_bomb_to_saboteur) },
		{ "delete_stack1", new SkillFunction(skill_delete_stack1) },
		{ "delete_bottom_line", new SkillFunction(skill_delete_bottom_line) },
		{ "fire_bomb", new SkillFunction(skill_fire_bomb) },
		{ "delete_without_max", new SkillFunction(skill_delete_without_max) },
		{ "change_stack1_to_stack2_or_bomb", new SkillFunction(skill_change_stack1_to_stack2_or_bomb) },
		{ "damage_one_color", new SkillFunction(skill_damage_one_color) },
		{ "change_to_almighty", new SkillFunction(skill_change_to_almighty) },
		{ "damage_all", new SkillFunction(skill_damage_all) },
		{ "damage_two_colors", new SkillFunction(skill_damage_two_colors) },
		{ "create_hline_bom", new SkillFunction(skill_create_hline_bom) },
		{ "create_vline_bom", new SkillFunction(skill_create_vline_bom) },
		{ "create_cross_bom", new SkillFunction(skill_create_cross_bom) },
		{ "create_square_bom", new SkillFunction(skill_create_square_bom) },
	};

	public static ICallable skill_function_of(Unit unit)
	{
		string skill = unit.master.skill;
		// A name missing from the table gives null, which IsActive reports as inactive and Use
		// logs as an unknown skill.
		return skill_functions[skill] as ICallable;
	}

	public static bool IsActive(Unit unit)
	{
		return skill_function_of(unit) != null;
	}

	public static void Use(Unit unit)
	{
		if (!puzzleController.canUseSkill)
		{
			UtilsModule.puts("is not stable");
			return;
		}
		if (!unit.canUseSkill)
		{
			UtilsModule.puts("unit is cooling down(" + unit.coolDownCount + ")");
			return;
		}
		if (Player.totalLightning < unit.master.skillCost)
		{
			UtilsModule.puts("no lightning");
			return;
		}

		// Order matters: the skill runs before the cooldown and lightning cost are applied, and
		// pack runs last so it sees the pack_wait_time the skill left.
		ICallable skill = skill_function_of(unit);
		if (skill != null)
		{
			skill.Call(new object[] { unit });
			unit.DoCoolDown();
			Player.UseLightning(unit.master.skillCost);
			pack();
		}
		else
		{
			UtilModule.LogError(unit.master.skill + " is unknown skill");
		}
	}

	// skills

	private static System.Collections.Generic.IEnumerable<Piece> bomb_pieces()
	{
		// Scans row by row, y outer and x inner, skipping empty cells.
		for (int y = 0; y < BasicPiece.MAXY; y++)
		{
			for (int x = 0; x < BasicPiece.MAXX; x++)
			{
				Piece piece = Piece.Find(x, y);
				if (!piece) continue;
				if (!piece.isBomb) continue;
				yield return piece;
			}
		}
	}

	public static void skill_delete_bomb(Unit u)
	{
		List affected = new List(bomb_pieces());
		// With no bombs on the board, the skill does nothing and pushes no event.
		if (!(affected.Count > 0)) return;

		Piece piece = (Piece)affected[rand(affected.Count)];
		piece.Delete(DAMAGE_WAIT_TIME, "skill", piece);
		notify(u, new List(new object[] { "affect" }, true), new List(new object[] { piece }, true));
	}

	public static void skill_add_turn(Unit u)
	{
		// Turns are added only when the monster has a positive turn limit.
		if (Player.monster.maxTurn <= 0) return;

		int turns = Convert.ToInt32(GameEnv.@const["skill_add_turn"]);
		Player.monster.turn += turns;
	}

	public static void skill_cool_down(Unit u)
	{
		// This list is gathered before any turns are advanced, so the event names the other units
		// that were cooling down when the skill fired.
		List units = new List();
		foreach (Unit unit in Player.units)
		{
			if (unit != null && unit != u && unit.coolDownCount > 0) units.Add(unit);
		}

		int turns = Convert.ToInt32(GameEnv.@const["skill_cool_down"]);
		for (int i = 0; i < turns; i++)
		{
			foreach (Unit unit in Player.units)
			{
				if (unit != null) unit.AddTurn();
			}
		}

		Hash param = new Hash { { "name", "Skill" }, { "unit", u }, { "effects", new List(new object[] { "cool_down" }, true) }, { "units", units } };
		PuzzleEvent.Push(param);
	}

	public static void skill_shuffle(Unit u)
	{
		pieces_each(SwapWithRandomPiece);
		shine();
	}

	public static void skill_shuffle_bomb(Unit u)
	{
		pieces_each(SwapBombWithRandomPiece);
		shine();
	}

	public static void skill_change_color(Unit u)
	{
		int old_color = 1 + rand(3);
		// The new color always differs from old_color. Taking rand(n) as 0..n-1, old 2 with rand 0
		// gives 1 + 2 % 3 = 3, and with rand 1 gives 1 + 0 = 1.
		int new_color = 1 + (old_color + rand(2)) % 3;
		skill_change_color(u, old_color, new_color);
	}

	public static void skill_sword_to_exp(Unit u)
	{
		int old_color = BasicPiece.SWORD_COLOR_INDEX;
		int new_color = 1 + rand(3);
		skill_change_color(u, old_color, new_color);
	}

	public static void skill_exp_to_sword(Unit u)
	{
		int old_color = 1 + rand(3);
		int new_color = BasicPiece.SWORD_COLOR_INDEX;
		skill_change_color(u, old_color, new_color);
		shine();
	}

	public static void skill_any_to_box(Unit u)
	{
		int old_color = 1 + rand(4);
		// Adds 0 to 2 to BOX0_COLOR_INDEX, giving one of three consecutive color indexes.
		int new_color = BasicPiece.BOX0_COLOR_INDEX + rand(3);
		skill_change_color(u, old_color, new_color);
		shine();
	}

	public static void skill_delete_saboteur(Unit u)
	{
		skill_damage_one_color(u, BasicPiece.SABOTEUR_COLOR_INDEX);
	}

	public static void skill_saboteur_to_box_or_bomb(Unit u)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			if (piece.isSaboteur)
			{
				int new_color = BasicPiece.CROSSBOM_COLOR_INDEX;
				// Each saboteur picks on its own, with even odds between the cross bomb and the
				// first box color.
				if (rand(2) == 0) new_color = BasicPiece.BOX0_COLOR_INDEX;
				piece.ChangeColor(CHANGE_WAIT_TIME, new_color);
				affected.Add(piece);
			}
		});
		notify(u, new List(new object[] { "affect", "change" }, true), affected);
	}

	public static void skill_bomb_to_saboteur(Unit u)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			if (piece.isBomb)
			{
				int new_color = BasicPiece.SABOTEUR_COLOR_INDEX;
				piece.ChangeColor(CHANGE_WAIT_TIME, new_color);
				affected.Add(piece);
			}
		});
		notify(u, new List(new object[] { "affect", "change" }, true), affected);
	}

	public static void skill_delete_stack1(Unit u)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			// && binds tighter than ||, so boxes are deleted whatever their zipCount, while exp
			// and sword pieces are deleted only at a stack of one.
			if (piece.zipCount == 1 && (piece.isExp || piece.isSword) || piece.isBox)
			{
				piece.Delete(DELETE_WAIT_TIME, "skill", piece);
				affected.Add(piece);
				pack_wait_time = 0.7f;
			}
		});
		notify(u, new List(new object[] { "delete" }, true), affected);
	}

	public static void skill_delete_bottom_line(Unit u)
	{
		List affected = new List();
		// Only rows 0 and 1 are cleared, across the full width.
		for (int y = 0; y < 2; y++)
		{
			for (int x = 0; x < BasicPiece.MAXX; x++)
			{
				Piece piece = Piece.Find(x, y);
				if (piece)
				{
					piece.Delete(DELETE_WAIT_TIME, "skill", piece);
					affected.Add(piece);
					pack_wait_time = 0.5f;
				}
			}
		}
		notify(u, new List(new object[] { "affect", "delete_3" }, true), affected);
	}

	public static void skill_fire_bomb(Unit u)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			if (piece.isBomb)
			{
				piece.Damage(1, "bomb", piece);
				affected.Add(piece);
			}
		});
		notify(u, new List(new object[] { "affect" }, true), affected);
	}

	public static void skill_delete_without_max(Unit u)
	{
		List affected = new List();
		// The maximum is read once before the scan; every piece whose stack is below it is
		// deleted, leaving only pieces at the maximum.
		int max = Piece.zipCountMax;
		UtilsModule.puts("max => " + max);
		pieces_each(piece =>
		{
			if (piece.zipCount < max)
			{
				piece.Delete(DAMAGE_WAIT_TIME, "skill", piece);
				affected.Add(piece);
			}
		});
		notify(u, new List(new object[] { "affect" }, true), affected);
	}

	public static void skill_change_stack1_to_stack2_or_bomb(Unit u)
	{
		List affected = new List();
		int changed = 0;
		// Random probing capped at 1024 tries so a board with too few matching pieces cannot loop
		// forever; fewer than three may change. Empty cells are skipped.
		for (int i = 0; i < 1024; i++)
		{
			Piece p = Piece.Find(rand(BasicPiece.MAXX), rand(BasicPiece.MAXY));
			if (p && p.zipCount == 1 && (p.isExp || p.isSword))
			{
				int color = BasicPiece.CROSSBOM_COLOR_INDEX;
				p.ChangeColor(CHANGE_WAIT_TIME, color);
				affected.Add(p);
				changed += 1;
				if (changed >= 3) break;
			}
		}

		notify(u, new List(new object[] { "affect", "change" }, true), affected);
		// Afterwards, every piece that still reads as a single-stack exp or sword piece is raised
		// to a stack of four.
		pieces_each(SetSingleZipToFour);
	}

	public static void skill_change_to_almighty(Unit u)
	{
		int old_color = rand(4) + 1;
		int new_color = BasicPiece.ALMIGHTY_COLOR_INDEX;
		skill_change_color(u, old_color, new_color);
	}

	public static void skill_damage_all(Unit u)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			piece.Damage(1, DAMAGE_WAIT_TIME, "skill", piece);
			affected.Add(piece);
		});
		notify(u, new List(new object[] { "affect" }, true), affected);
	}

	public static void skill_damage_one_color(Unit u)
	{
		int n = 7;
		// Targets one of color indexes 1 to 7 and deletes every piece of that color.
		skill_damage_one_color(u, rand(n) + 1);
	}

	public static void skill_damage_two_colors(Unit u)
	{
		int n = 7;
		int r0 = rand(n);
		// Adding 1 to 6 before the modulo keeps r1 away from r0. For example, r0 = 5 and rand 2
		// give (5 + 1 + 2) % 7 = 1, so colors 6 and 2 are hit.
		int r1 = (r0 + 1 + rand(n - 1)) % n;
		skill_damage_one_color(u, r0 + 1);
		skill_damage_one_color(u, r1 + 1);
	}

	public static void skill_create_hline_bom(Unit u)
	{
		// Each bomb-creating skill converts three pieces; none of them sets pack_wait_time or
		// pushes a Skill event.
		create_bom("hlinebom", 3);
	}
	public static void skill_create_vline_bom(Unit u)
	{
		create_bom("vlinebom", 3);
	}
	public static void skill_create_cross_bom(Unit u)
	{
		create_bom("crossbom", 3);
	}
	public static void skill_create_square_bom(Unit u)
	{
		create_bom("squarebom", 3);
	}

	/// <summary>
	/// Converts up to count non-bomb pieces at random cells into the named bomb; a cell can be picked
	/// twice while its color change is still pending.
	/// </summary>
	public static void create_bom(string name, int count)
	{
		int created = 0;
		for (int i = 0; i < 1024; i++)
		{
			Piece p = Piece.Find(rand(BasicPiece.MAXX), rand(BasicPiece.MAXY));
			if (p && !p.isBomb)
			{
				int index = BasicPiece.NameToIndex(name);
				p.ChangeColor(CHANGE_WAIT_TIME, index);
				created += 1;
				if (created >= count) break;
			}
		}
	}

	public static void pieces_each(PieceCallback func)
	{
		for (int y = 0; y < BasicPiece.MAXY; y++)
		{
			for (int x = 0; x < BasicPiece.MAXX; x++)
			{
				Piece piece = Piece.Find(x, y);
				// Cells are visited in the same order as bomb_pieces and empty cells are skipped,
				// so callbacks only receive existing pieces.
				if (piece) func(piece);
			}
		}
	}

	public static void skill_change_color(Unit u, int old_color, int new_color)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			if (piece.colorIndex == old_color)
			{
				piece.ChangeColor(CHANGE_WAIT_TIME, new_color);
				affected.Add(piece);
			}
		});
		notify(u, new List(new object[] { "affect", "change" }, true), affected);
	}

	public static void skill_damage_one_color(Unit u, int target_color)
	{
		List affected = new List();
		pieces_each(piece =>
		{
			if (piece.colorIndex == target_color)
			{
				piece.Delete(DELETE_WAIT_TIME, "skill", piece);
				affected.Add(piece);
				// This is set only when at least one piece matches. A color with no pieces keeps
				// the previous value, and the two-color skill can set it twice.
				pack_wait_time = 0.9f;
			}
		});
		notify(u, new List(new object[] { "affect", "delete_2" }, true), affected);
	}

	public static void pack()
	{
		puzzleController.pieceController.Pack(pack_wait_time);
		// The reset makes the next skill start from no delay unless it sets its own.
		pack_wait_time = 0;
	}

	public static void shine()
	{
		// Skipped against the final monster; otherwise the monster's hp and the player's attack
		// are passed on.
		if (!Player.monster.isFinal) Piece.Shine(Player.monster.hp, Player.atk);
	}

	public static void notify(Unit unit, List effects, List pieces)
	{
		// Every Skill event carries the acting unit, a list of effect names and the affected
		// pieces, which may be empty.
		Hash param = new Hash { { "name", "Skill" }, { "unit", unit }, { "effects", effects }, { "pieces", pieces } };
		PuzzleEvent.Push(param);
	}

	internal static void SwapWithRandomPiece(Piece piece)
	{
		Piece other_piece = Piece.Find(rand(BasicPiece.MAXX), rand(BasicPiece.MAXY));
		// If the pick is the same piece or an empty cell, the piece stays where it is.
		if (other_piece && piece != other_piece) piece.Swap(other_piece);
	}

	internal static void SwapBombWithRandomPiece(Piece piece)
	{
		if (piece.isBomb)
		{
			// At most 10 random cells are tried for a non-bomb partner; if all of them fail, the
			// bomb stays put.
			for (int i = 0; i < 10; i++)
			{
				Piece other_piece = Piece.Find(rand(BasicPiece.MAXX), rand(BasicPiece.MAXY));
				if (other_piece && piece != other_piece && !other_piece.isBomb)
				{
					piece.Swap(other_piece);
					break;
				}
			}
		}
	}

	internal static void SetSingleZipToFour(Piece piece)
	{
		if (piece.zipCount == 1 && (piece.isExp || piece.isSword)) piece.SetZipCount(CHANGE_WAIT_TIME, 4);
	}

	/// <summary>
	/// Adapts a method taking a Unit to ICallable. Call expects the unit as the first argument and
	/// always returns null.
	/// </summary>
	private sealed class SkillFunction : ICallable
	{
		private readonly Action<Unit> body;

		public SkillFunction(Action<Unit> body)
		{
			this.body = body;
		}

		public object Call(object[] args)
		{
			body((Unit)args[0]);
			return null;
		}
	}

    /// <summary>
    /// Yields bombs from Piece.FindAll rather than scanning grid coordinates as bomb_pieces does.
    /// </summary>
    internal sealed class BombPieceGenerator : GenericGenerator<Piece>
    {
        public override IEnumerator<Piece> GetEnumerator()
        {
            foreach (Piece piece in Piece.FindAll())
                if (piece.isBomb)
                    yield return piece;
        }
    }
}
