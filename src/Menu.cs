/*
 * Drives the menu scene. It wires the unit layer's info and skill taps to handlers, starts the
 * collect puzzle for the current stage, and each frame shows or hides the lightning widget as the
 * unlock state changes. Info taps open a unit detail overlay next to the tapped cell; skill taps
 * push a SkillMenu event that carries a way back to that detail.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class Menu : MenuMonoBehaviour {
	protected GameObject lightning = null;
	protected bool lightning_active = true;
	protected GameObject unit_layer = null;
	protected UnitLayer unit_layer_component = null;
	protected Unit skill_unit = null;
	protected int skill_position = 0;
	
	public Menu() {
	}

	public void Awake() {
		lightning = GetChild("Lightning");
		unit_layer = GetChild("UnitLayer");
	}

	/// <summary>
	/// Sends the "play" log on resume only once master data exists and no purchase transaction is
	/// pending.
	/// </summary>
	public void OnApplicationPause(bool paused) {
		if (!paused && GameEnv.master != null && !GetInAppPurchase().hasTransaction) {
			SendPlayLog("play");
		}
	}
	
	public void Start() {
		unit_layer_component = unit_layer.GetComponent<UnitLayer>();
		unit_layer_component.unitInfoClickHandler = new CompilerGenerated.UnitInfoClickHandler(unit_info_click_handler);
		unit_layer_component.unitSkillClickHandler = new CompilerGenerated.UnitInfoClickHandler(unit_skill_click_handler);

		PuzzleStatus.Init(Player.stage, 0);
		PuzzleController.Create("collect", 0, 789, 640, 562);
	}

	public void Update() {
		// lightning_active starts true, so a locked player hides the widget on the first frame;
		// after that, the widget is toggled only when the unlock state changes.
		if (Player.isLightningUnlocked) {
			if (!lightning_active) {
				lightning_active = true;
				SetWidgetActive(lightning, true);
			}
		}
		else {
			if (lightning_active) {
				lightning_active = false;
				SetWidgetActive(lightning, false);
			}
		}
	}

	public void unit_info_click_handler(int position, Unit u) {
		if (u != null) {
			UnitCell cell = unit_layer_component.cellAt(position);
			Transform unit_image = cell.gameObject.transform.Find("UnitImage");
			// Moves the image's origin from world space into this menu's local space and raises it
			// 72 units, giving the overlay its starting point.
			Vector3 p = unit_image.TransformPoint(Vector3.zero);
			p = transform.InverseTransformPoint(p) + new Vector3(0, 72.0F, 0);
			var overlay = PresentPuzzleOverlay<PuzzleUnitDetailOverlay>(CompilerGenerated.DetailOverlayAdapter.Adapt(new CompilerGenerated.DetailOverlayCallback(delegate(PuzzleUnitDetailOverlay o) {
				return o
					.Unit(u)
					.Index(position)
					.Master(u.master)
					.FirstPosition(p);
			})));
			overlay.removeHandler = new CompilerGenerated.UnitRemoveHandler(unit_remove_handler);
		}
	}
	
	public void unit_remove_handler(PuzzleUnitDetailOverlay o) {
		unit_layer_component.NotifyUnitRemoved(o.index);
	}
	
	public void unit_skill_click_handler(int position, Unit u) {
		if (u != null) {
			// The event's "info" entry reopens the detail overlay for the same slot and unit.
			var cb = new CompilerGenerated.VoidCallback(delegate {
				unit_info_click_handler(position, u);
			});
			Hash h = new Hash();
			h.Add("name", "SkillMenu");
			h.Add("unit", u);
			h.Add("slot", position);
			h.Add("lightning", u.master.skillCost);
			h.Add("info", cb);
			PuzzleEvent.Push(h);
		}
	}
}
