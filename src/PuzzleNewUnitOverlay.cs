/*
 * Presents a newly obtained unit and lets the player put it into a unit slot. Awake finds the
 * UnitLayer, wires the child widgets and loads four button prefabs. When every slot is full,
 * show_children shows a decline button plus a "choose a place" prompt, and slot taps on the
 * UnitLayer are routed to unit_replace_click_handler; otherwise a continue button fills the first
 * empty slot. Tapping an occupied slot pops up temporary Change, Detail and cancel buttons, which
 * are torn down through a shared end routine before the chosen follow-up runs. hide_children
 * unhooks the UnitLayer again.
 */
using Utils.UI;
using CompilerGenerated;
using System;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class PuzzleNewUnitOverlay : PuzzleUnitOverlay {
  /// <summary>
  /// Stays null when no GameObject named UnitLayer exists at Awake, in which case show_children,
  /// hide_children and place_at skip their layer calls.
  /// </summary>
  protected UnitLayer unit_layer;

  protected GameObject share;
  protected GameObject choose_a_place;
  protected UILabel choose_a_place_label;
  protected GameObject choose_a_place_ll;
  protected GameObject choose_a_place_rl;
  /// <summary>
  /// Set in show_children when slots are full, and read by Update to resize the side lines and by
  /// hide_children to fade the prompt.
  /// </summary>
  protected bool choose_a_place_visible;

  protected GameObject lightning_cancel_prefab;
  protected GameObject change_confirm_prefab;
  protected GameObject use_skill_cancel_prefab;
  protected GameObject open_detail_prefab;

  public override void Awake() {
    base.Awake();
    var unit_layer_object = GameObject.Find("UnitLayer");
    if (unit_layer_object != null) {
      unit_layer = unit_layer_object.GetComponent<UnitLayer>();
    }

    share = GetChild("Share");
    share.AsButton().clickHandler = share_click_handler;

    choose_a_place = GetChild("ChooseAPlace");
    choose_a_place_label = choose_a_place.GetChild("Label").GetComponent<UILabel>();
    choose_a_place_ll = choose_a_place.GetChild("LL");
    choose_a_place_rl = choose_a_place.GetChild("RL");

    // Loaded once here and instantiated afresh on each tap of an occupied slot in
    // unit_replace_click_handler.
    lightning_cancel_prefab = (GameObject)Resources.Load("menu/prefab/LightningCancel");
    change_confirm_prefab = (GameObject)Resources.Load("menu/prefab/ChangeConfirm");
    use_skill_cancel_prefab = (GameObject)Resources.Load("menu/prefab/UseSkillCancel");
    open_detail_prefab = (GameObject)Resources.Load("menu/prefab/OpenDetail");
  }

  public override void Prepare() {
    base.Prepare();
    this.title.GetComponent<UILabel>().text = I18NModule.Localize("NEW GOD");
    choose_a_place_label.text = I18NModule.Localize("choose a place");
  }

  public override void Update() {
    base.Update();
    if (choose_a_place_visible) {
      // Each side line takes half of what remains of a 640-wide row after the label and 80 units
      // of padding; a 240-wide label gives (640 - 320) / 2 = 160, so an x scale of 160 / 640 =
      // 0.25.
      var line_width = (640f - (choose_a_place_label.printedSize.x + 80f)) / 2f;
      var line_scale = line_width / 640f;
      var ll_scale = choose_a_place_ll.transform.localScale;
      ll_scale.x = line_scale;
      choose_a_place_ll.transform.localScale = ll_scale;
      var rl_scale = choose_a_place_rl.transform.localScale;
      rl_scale.x = line_scale;
      choose_a_place_rl.transform.localScale = rl_scale;
    }
  }

  public override string comment {
    get {
      // Looks up the player's record for this unit by name; with no record the level shown falls
      // back to 1.
      var u =
          (Player.allUnits[this.master.name] as Hash);
      int lv =
          ((u != null) ? Boo.Lang.Runtime.RuntimeServices.UnboxInt32(u["lv"]) : 1);
      return I18NModule.Localize("%0\n\nStatus:\nLevel %1", new object[] { base.comment, lv.ToString() });
    }
  }

  public override void show_children(bool animated) {
    // With no free slot the player must pick a slot to replace or decline the unit.
    if (Player.isUnitSlotFull) {
      choose_a_place_visible = true;
      share.TweenA(0.40f, 1f).FromA(0).Delay(0.90f).EaseOutSine().Animate(animated);
      choose_a_place.TweenA(0.40f, 1f).FromA(0).Delay(0.85f).EaseOutSine().Animate(animated);

      // Decline does not close directly but asks for confirmation first.
      show_close(animated, 0.86f).LabelText(I18NModule.Localize("decline")).Color(0x4AA0A7).LabelColor(0x032A4C).SE("god_decline").ClickHandler(CellClickHandlerAdapter.Adapt(decline_click_handler));
    } else {
      share.TweenA(0.40f, 1f).FromA(0).Delay(0.90f).EaseOutSine().Animate(animated);
      choose_a_place.SetWidgetActive(false);

      show_close(animated, 0.86f).LabelText(I18NModule.Localize("continue")).ClickHandler(CellClickHandlerAdapter.Adapt(continue_click_handler));
    }

    if (unit_layer != null) {
      unit_layer.unitReplaceClickHandler = unit_replace_click_handler;
      // Passes the full-slots flag so the layer knows whether this is a replace or a plain add.
      unit_layer.NotifyUnitReplaceBegan(Player.isUnitSlotFull);
    }
  }

  public override void hide_children(bool animated) {
    share.TweenA(0.30f, 0).FromA(1f).EaseOutSine().Delay(0.07f).Animate(animated);
    // The prompt is faded out only when show_children made it visible.
    if (choose_a_place_visible) choose_a_place.TweenA(0.30f, 0).FromA(1f).EaseOutSine().Delay(0.08f).Animate(animated);

    hide_close(animated, 0.05f);

    if (unit_layer != null) {
      // Clearing the handler stops later slot taps from reaching this overlay once it is hidden.
      unit_layer.NotifyUnitReplaceEnd();
      unit_layer.unitReplaceClickHandler = null;
    }
  }

  public void share_click_handler() {
    Achievement.FirstShare("collected_a_god");
    Share(I18NModule.Localize("I got %0 in @playMUJO! #mujo", new object[] { master.localizedName }));
  }

  /// <summary>
  /// Places the unit first, then notifies the layer with the unit now stored at that index.
  /// </summary>
  public void place_at(int index) {
    Player.PlaceUnit(index, this.master.name);
    if (unit_layer != null) {
      unit_layer.NotifyUnitAdded(index, Player.units[index]);
    }
    SoundEffector.Play("god_slot_in");
  }

  /// <summary>
  /// A null u means the tapped slot is empty, so the unit is placed and the overlay closed
  /// immediately.
  /// </summary>
  public void unit_replace_click_handler(int slot, Unit u) {
    var continue_action = (Action)delegate {
      place_at(slot);
      Close();
    };

    if (u != null) {
      // Full backdrop behind the popup buttons; tapping it counts as cancel.
      var lightning =  (GameObject)Instantiate(lightning_cancel_prefab);
      lightning.transform.parent = this.transform;
      lightning.transform.localPosition = Vector3.zero;
      lightning.transform.localScale = Vector3.one;

      var from = unit_position_of(slot);

      var change = (GameObject)Instantiate(change_confirm_prefab);
      change.transform.parent = this.transform;
      // The three buttons are stacked above the unit image at offsets 180, 90 and 15, starting at
      // scale zero so the tweens below pop them in.
      change.transform.localPosition = from + new Vector3(0, 180f);
      change.transform.localScale = Vector3.zero;
      change.GetChild("Label").GetComponent<UILabel>().text = I18NModule.Localize("Change");

      var detail = (GameObject)Instantiate(open_detail_prefab);
      detail.transform.parent = this.transform;
      detail.transform.localPosition = from + new Vector3(0, 90f);
      detail.transform.localScale = Vector3.zero;
      detail.GetChild("Label").GetComponent<UILabel>().text = I18NModule.Localize("Detail");

      var cancel = (GameObject)Instantiate(use_skill_cancel_prefab);
      cancel.transform.parent = this.transform;
      cancel.transform.localPosition = from + new Vector3(0, 15f);
      cancel.transform.localScale = Vector3.zero;

      change.TweenS(0.25f, 1f).EaseOutBack();
      detail.TweenS(0.25f, 1f).EaseOutBack();
      cancel.TweenS(0.25f, 1f).EaseOutBack();

      // Destroys the backdrop at once and clears all three handlers so repeated taps do nothing
      // during the 0.2 s shrink; f runs only after the cancel button's shrink ends.
      var end = (Action<Action>)delegate(Action f) {
        Destroy(lightning);

        change.AsButton().clickHandler = null;
        detail.AsButton().clickHandler = null;
        cancel.AsButton().clickHandler = null;

        change.TweenS(0.2f, 0).EaseInBack().AnimateAndThen(true, delegate { Destroy(change); });
        detail.TweenS(0.2f, 0).EaseInBack().AnimateAndThen(true, delegate { Destroy(detail); });
        cancel.TweenS(0.2f, 0).EaseInBack().AnimateAndThen(true, delegate {
          f();
          Destroy(cancel);
        });
      };

      change.AsButton().clickHandler = delegate {
        end(delegate {
          // Only a positive answer places the unit and closes this overlay; the dialog closes
          // either way.
          PresentConfirm(I18NModule.Localize("Are you sure you wish to replace %0 with %1?\n\n* %0's level doesn't reset and you can get the god from box again.", new object[] { u.master.localizedName, this.master.localizedName })).PositiveLabelText(I18NModule.Localize("OK")).ConfirmHandler(delegate(ConfirmOverlay o, bool positive) {
            if (positive) continue_action();
            o.Close();
          });
        });
      };
      detail.AsButton().clickHandler = delegate {
        end(delegate {
          // Reuses the slot cell's own info handler to open the existing unit's details.
          var c = unit_layer.cellAt(slot);
          if (c.infoClickHandler != null) c.infoClickHandler(c);
        });
      };
      cancel.AsButton().clickHandler = delegate {
        end(delegate { });
      };
      lightning.AsButton().clickHandler = delegate {
        end(delegate { });
      };
    } else {
      continue_action();
    }
  }

  /// <summary>
  /// Converts the slot's UnitImage origin into this overlay's local space, so popups parented here
  /// line up with the unit.
  /// </summary>
  public Vector3 unit_position_of(int slot) {
    var view = unit_layer.cellAt(slot);
    var child = view.gameObject.transform.Find("UnitImage");
    var global_position = child.TransformPoint(Vector3.zero);
    global_position = this.transform.InverseTransformPoint(global_position);
    return global_position;
  }

  /// <summary>
  /// Uses the first empty slot; if none is empty, nothing happens and the overlay stays open.
  /// </summary>
  public void continue_click_handler() {
    int max = Player.units.Length;
    for (int i = 0; i < max; i++) {
      if (Player.units[i] == null) {
        place_at(i);
        Close();
        return;
      }
    }
  }

  public void decline_click_handler() {
    // Declining just closes the overlay without placing the unit.
    PresentConfirm(I18NModule.Localize("Are you sure you wish to decline %0?", new object[] { master.localizedName })).PositiveLabelText(I18NModule.Localize("OK")).ConfirmHandler(delegate(ConfirmOverlay co, bool positive) {
      if (positive) {
        Close();
      }
      co.Close();
    });
  }
}
