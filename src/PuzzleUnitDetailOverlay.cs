using UnityEngine;
using Boo.Lang;
using CompilerGenerated;

/// <summary>
/// Detail of one god: its comment, level, attack, skill and weapons, with the one action that fits
/// it. A god in the row can be removed from it; an owned god out of the row is deployed; a god not
/// owned yet that can be unlocked is bought. Lightning-priced actions go through an
/// OverlayLightningCell, which opens LightningRequiredOverlay when the stock is short.
/// </summary>
[System.Serializable]
public class PuzzleUnitDetailOverlay : PuzzleUnitOverlay {
	public Unit unit;
	/// <summary>
	/// The god's slot in the row, -1 when it is not known (the god list passes IsDeployed instead).
	/// </summary>
	public int index = -1;
	public bool isDeployed;
	/// <summary>
	/// Set once the god was removed, deployed or unlocked, so the god list is not reopened.
	/// </summary>
	public bool isPerformedAction;
	public CompilerGenerated.UnitRemoveHandler removeHandler;

	protected UnitLayer unit_layer;
	protected OverlayLabeledButtonCell action_cell;
	protected int action_cost;
	protected bool is_choosing_place;

	public override void Awake() {
		base.Awake();
		var unit_layer_object = GameObject.Find("UnitLayer");
		if (unit_layer_object != null) {
			unit_layer = unit_layer_object.GetComponent<UnitLayer>();
		}
	}

	public override string comment {
		get {
			if (unit == null) {
				return base.comment;
			}
			return I18NModule.Localize("%0\n\nStatus:\nLevel %1\nAttack %2%\nEXP %3/%4", new object[] { base.comment, unit.lv.ToString(), ((int)(unit.atk * 1000f) / 10f).ToString(), unit.exp.ToString(), unit.maxExp.ToString() })
				+ "\n" + I18NModule.Localize("Skill: %0 / Cooldown %1", new object[] { I18NModule.Localize(master.skill), unit.maxCoolDownCount.ToString() });
		}
	}

	public override void Prepare() {
		// A god from the list that is in the row is looked up by name to find its slot.
		if (index < 0 && isDeployed) {
			for (int i = 0; i < Player.units.Length; i++) {
				if (Player.units[i] != null && Player.units[i].name == master.name) {
					index = i;
				}
			}
		}
		base.Prepare();
		title.GetComponent<UILabel>().text = I18NModule.Localize("GOD DETAIL");
	}

	public override void show_children(bool animated) {
		if (index >= 0) {
			action_cell = make<OverlayButtonCell>().LabelText(I18NModule.Localize("remove from the unit")).Color(0x4AA0A7).LabelColor(0x032A4C).SE("god_decline").ClickHandler(CellClickHandlerAdapter.Adapt(remove_click_handler));
		} else if (unit != null) {
			// As the god list shows it: a god that can be unlocked by force costs its cost to
			// deploy, any other owned god deploys for nothing.
			action_cost = master.canUnlockforce ? master.cost : 0;
			action_cell = make_action_cell(I18NModule.Localize("deploy"));
		} else if (master.canUnlockforce) {
			action_cost = master.unlockCost;
			action_cell = make_action_cell(I18NModule.Localize("unlock"));
		}
		if (action_cell != null) {
			show(action_cell, 1, animated, 0.81f);
		}
		show_close(animated, 0.86f);
	}

	public override void hide_children(bool animated) {
		if (action_cell != null) {
			hide(action_cell, animated, 0.04f);
		}
		hide_close(animated, 0.05f);
		if (is_choosing_place) {
			is_choosing_place = false;
			unit_layer.NotifyUnitReplaceEnd();
			unit_layer.unitReplaceClickHandler = null;
		}
	}

	public OverlayLabeledButtonCell make_action_cell(string label) {
		if (action_cost > 0) {
			return make<OverlayLightningCell>().LabelText(label).Lightning(action_cost).ClickHandler(CellClickHandlerAdapter.Adapt(deploy_click_handler));
		}
		return make<OverlayButtonCell>().LabelText(label).ClickHandler(CellClickHandlerAdapter.Adapt(deploy_click_handler));
	}

	public void remove_click_handler() {
		Player.PlaceUnit(index, null);
		isPerformedAction = true;
		if (removeHandler != null) {
			removeHandler(this);
		} else if (unit_layer != null) {
			unit_layer.NotifyUnitRemoved(index);
		}
		Close();
	}

	/// <summary>
	/// The god goes to the first empty slot; with the row full the cards rise and the tapped one
	/// is replaced.
	/// </summary>
	public void deploy_click_handler() {
		for (int i = 0; i < Player.units.Length; i++) {
			if (Player.units[i] == null) {
				place_at(i);
				Close();
				return;
			}
		}
		if (unit_layer != null && !is_choosing_place) {
			is_choosing_place = true;
			action_cell.labelText = I18NModule.Localize("choose a place");
			unit_layer.unitReplaceClickHandler = unit_replace_click_handler;
			unit_layer.NotifyUnitReplaceBegan(true);
		}
	}

	public void unit_replace_click_handler(int slot, Unit u) {
		place_at(slot);
		Close();
	}

	public void place_at(int slot) {
		if (action_cost > 0) {
			Player.UseLightning(action_cost);
		}
		Player.PlaceUnit(slot, master.name);
		isPerformedAction = true;
		if (unit_layer != null) {
			unit_layer.NotifyUnitAdded(slot, Player.units[slot]);
		}
		SoundEffector.Play("god_slot_in");
	}

	public PuzzleUnitDetailOverlay Unit(Unit u) {
		unit = u;
		return this;
	}

	public PuzzleUnitDetailOverlay Index(int i) {
		index = i;
		return this;
	}

	public PuzzleUnitDetailOverlay IsDeployed(bool d) {
		isDeployed = d;
		return this;
	}
}
