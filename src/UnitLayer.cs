/*
 * Shows the player's units as grid cells: one cell per entry of Player.units, added on Start and
 * spaced 198 apart from an offset of -194. Each cell's three click callbacks go through the layer,
 * which turns the cell into its index and passes the index and unit to the matching public
 * handler, if one is set. The Notify methods forward unit changes to the cell at an index. In
 * replace mode every cell is raised in depth and slid up, then slid back down and lowered again.
 */
using CompilerGenerated;
using Boo.Lang;
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class UnitLayer : GridLayer<UnitCell, Unit>
{
	public UnitInfoClickHandler unitInfoClickHandler;

	public UnitInfoClickHandler unitSkillClickHandler;

	public UnitInfoClickHandler unitReplaceClickHandler;

	public void Awake()
	{
		// Set in Awake so it is in place before Start adds cells.
		cell_layer = base.gameObject;
	}

	public override float cell_offset
	{
		get
		{
			return -194f;
		}
	}

	public override float cell_gap
	{
		get
		{
			return 198f;
		}
	}

	/// <summary>
	/// The unit data is not used here; this only wires the cell's click callbacks to this layer.
	/// </summary>
	public override void setup_cell(UnitCell cell, Unit data)
	{
		cell.infoClickHandler = this.cell_info_click_handler;
		cell.skillClickHandler = this.cell_skill_click_handler;
		cell.replaceClickHandler = this.cell_replace_click_handler;
	}

	public void Start()
	{
		Unit[] units = Player.units;
		int count = units.Length;
		for (int i = 0; i < count; i = checked(i + 1))
		{
			add_cell(units[i]);
		}
	}

	public void cell_info_click_handler(UnitCell cell)
	{
		// With no handler assigned, the click is ignored.
		if (unitInfoClickHandler != null)
		{
			unitInfoClickHandler(index_of(cell), cell.unit);
		}
	}

	public void cell_skill_click_handler(UnitCell cell)
	{
		if (unitSkillClickHandler != null)
		{
			unitSkillClickHandler(index_of(cell), cell.unit);
		}
	}

	public void cell_replace_click_handler(UnitCell cell)
	{
		if (unitReplaceClickHandler != null)
		{
			unitReplaceClickHandler(index_of(cell), cell.unit);
		}
	}

	public void NotifyUnitAdded(int index, Unit u)
	{
		cell_at(index).NotifyUnitAdded(u);
	}

	public void NotifyUnitRemoved(int index)
	{
		cell_at(index).NotifyUnitRemoved();
	}

	public void NotifyUnitInvokedSkill(int index)
	{
		// Fire is shown by default.
		NotifyUnitInvokedSkill(index, with_fire: true);
	}

	public void NotifyUnitInvokedSkill(int index, bool with_fire)
	{
		cell_at(index).NotifyUnitInvokedSkill(with_fire);
	}

	/// <summary>
	/// Each cell gets 500 more depth, then, after a 0.6 s delay, moves to y 91 over 0.6 to 0.9 s;
	/// the random length staggers the cells. Pair each call with one NotifyUnitReplaceEnd so the
	/// depth returns to its starting value.
	/// </summary>
	public void NotifyUnitReplaceBegan(bool selectable)
	{
		int index = 0;
		int count = ((ICollection)cells).Count;
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException("max");
		}
		while (index < count)
		{
			UnitCell unitCell = cell_at(index++);
			unitCell.NotifyUnitReplaceBegan(selectable);
			MenuMonoBehaviour.AdjustDepth(unitCell.gameObject, 500);
			MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenY(unitCell.gameObject, 0.6f + UnityEngine.Random.Range(0f, 0.3f), 91f), 0.6f));
		}
	}

	public void NotifyUnitReplaceEnd()
	{
		int index = 0;
		int count = ((ICollection)cells).Count;
		if (count < 0)
		{
			throw new ArgumentOutOfRangeException("max");
		}
		while (index < count)
		{
			UnitCell unitCell = cell_at(index++);
			unitCell.NotifyUnitReplaceEnd();
			// Moves back to y 0 over 0.4 to 0.5 s. The depth drops by 500 only after the animation
			// ends.
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInExpo(MenuMonoBehaviour.TweenY(unitCell.gameObject, 0.4f + UnityEngine.Random.Range(0f, 0.1f), 0)), true, adjust_depth_closure(unitCell.gameObject));
		}
	}

	/// <summary>
	/// Captures g so that each callback lowers the depth of its own cell.
	/// </summary>
	public VoidCallback adjust_depth_closure(GameObject g)
	{
		return delegate
		{
			MenuMonoBehaviour.AdjustDepth(g, -500);
		};
	}
}
