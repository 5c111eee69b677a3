/*
 * Builds a scrollable list of every non-hidden unit master, sorted by id under a localized header.
 * Each row uses the player's own unit data when the player has that unit. Tapping a row closes the
 * list and then opens a detail overlay for that unit. If the detail overlay closes without an
 * action, the list is reopened at the same scroll position.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;


[Serializable]
public partial class UnitListOverlay : OverlayBase
{
    public UnitListOverlay() { }
	
	public override void Prepare()
	{
		Hash all_units = Player.allUnits;
		
		Boo.Lang.List<object> all_masters = new Boo.Lang.List(new UnitListOverlay.UnitMasterEntries());
		System.Predicate<object> is_visible = delegate (object item)
		{
			UnitMaster m;
			if (!(item is UnitMaster))
			{
				// Items that are not already UnitMaster go through the Boo runtime coercion.
				item = (UnitMaster)RuntimeServices.Coerce(item, typeof(UnitMaster));
			}
			m = (UnitMaster)item;
			return !(m.isHidden);
		};
		Boo.Lang.List<object> units = all_masters.Collect(is_visible);
		
		System.Comparison<object> by_id = delegate (object left, object right)
		{
			UnitMaster l;
			if (!(left is UnitMaster))
			{
				left = (UnitMaster)RuntimeServices.Coerce(left, typeof(UnitMaster));
			}
			l = (UnitMaster)left;
			UnitMaster r;
			if (!(right is UnitMaster))
			{
				right = (UnitMaster)RuntimeServices.Coerce(right, typeof(UnitMaster));
			}
			r = (UnitMaster)right;
			return l.id.CompareTo(r.id);
		};
		units.Sort(by_id);
		
		header(make_label(I18NModule.Localize("GODS")));
		
		foreach (UnitMaster listed_master in units)
		{
			Hash unit_hash = all_units[listed_master.name] as Hash;
			Unit unit = unit_hash == null ? null : new Unit(unit_hash);
			// For units the player has, the master is taken from the unit itself, not from the
			// list entry.
			UnitMaster master = unit == null ? listed_master : unit.master;
			
			add(make<UnitListCell>().Master(master).Unit(unit).ClickHandler(god_click_handler));
		}
		
		footer(make_close());
	}
	
	public void god_click_handler(OverlayLabeledButtonCell c)
	{
		UnitListCell unit_list_cell = c as UnitListCell;
		
		// The detail overlay is presented only after this list has finished closing, which Close
		// below starts.
		call_when_closed(delegate ()
		{
			Unit unit = unit_list_cell.unit;
			UnitMaster master = unit_list_cell.master;
			float scroll_amount = scrollAmount;
			// A unit counts as deployed only when it exists and the player still has it under that
			// name.
			bool is_deployed = !(unit == null) && Player.HasUnit(unit.name);
			PuzzleUnitDetailOverlay puzzle = PresentPuzzleOverlay<PuzzleUnitDetailOverlay>(CompilerGenerated.DetailOverlayAdapter.Adapt(delegate (PuzzleUnitDetailOverlay o)
			{
				return o.Unit(unit).IsDeployed(is_deployed).Master(master).UseMoving(false);
			}));
			puzzle.closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(delegate ()
			{
				// Reopens the list only when the player left the detail overlay without acting,
				// restoring the earlier scroll offset.
				if (!(puzzle.isPerformedAction))
				{
					PresentOverlay<UnitListOverlay>(CompilerGenerated.UnitListOverlayAdapter.Adapt(delegate (UnitListOverlay o)
					{
						return o.scrollAmount = scroll_amount;
					}));
				}
			});
		});
		Close();
	}
	
	internal sealed partial class UnitMasterEntries : GenericGenerator<UnitMaster>
	{
		public override IEnumerator<UnitMaster> GetEnumerator()
		{
			// Lazily creates a fresh UnitMaster for each key in the master table, converting keys
			// that are not strings.
			foreach (object k in GameEnv.masterUnits.Keys)
			{
				string key = k as string ?? (string)RuntimeServices.Coerce(k, typeof(string));
				yield return new UnitMaster(key);
			}
		}
		
	}
	
}
