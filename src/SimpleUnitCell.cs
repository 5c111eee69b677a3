/*
 * Shows one grid cell's unit as a sprite over a coloured shadow, animating both in or out when the
 * unit is set or cleared. Awake caches the children and the image's rest height, and Initialize
 * tints the shadow and syncs the view. The visibility flags let update play each show or hide
 * animation only on a change. Once notified, a celebration loop bounces the image repeatedly.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;


[Serializable]
public class SimpleUnitCell : GridCell<Unit> {

  protected UnityEngine.GameObject unit_image;
  protected UISprite unit_image_sprite;
  protected bool unit_image_visible;
  protected float unit_image_y;
  protected UnityEngine.GameObject shadow;
  protected UIWidget shadow_widget;
  protected bool shadow_visible;


  /// <summary>
  /// The flags start true, so a first update with no unit takes the hide path.
  /// </summary>
  public SimpleUnitCell(){
    this.unit_image_visible = true;
    this.shadow_visible = true;
  }

  public Unit unit {
    get { return data; }
    set { data = value; }
  }

  public void Awake(){
    this.unit_image = this.GetChild("UnitImage");
    this.unit_image_sprite = this.unit_image.GetComponent<UISprite>();
    this.unit_image_sprite.pivot = UIWidget.Pivot.Bottom;
    // Rest height that the drop-in and bounce tweens return to.
    this.unit_image_y = this.unit_image.transform.localPosition.y;
    this.shadow = this.GetChild("Shadow");
    this.shadow_widget = this.shadow.GetComponent<UIWidget>();
  }

  public override void Initialize(){
    // Cells whose index is past the colour list keep their current shadow colour.
    if (((int)(index) < UnitCell.COLORS.Count)) {
      UnityEngine.Color color = RGB(RuntimeServices.UnboxUInt32(UnitCell.COLORS[((int)(index))]));
      this.shadow_widget.color = color;
    }
    this.update(false);
  }

  public void NotifyCongratulations(){
    this.start_congratulations();
  }

  public void start_congratulations(){
    // Called by name, so renaming congratulations breaks the loop; the random 0 to 0.5 second wait
    // staggers the cells.
    Invoke("congratulations", UnityEngine.Random.Range(0f, 0.5f));
  }

  public void congratulations(){
    AnimateAndThen(EaseOutSine(TweenSY(this.unit_image, 0.05f, 0.72f)), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
      return EaseInSine(TweenSY(this.unit_image, 0.1f, 0.8f));
    })));
    // The image dips 3 below rest, rises 36 above it over 0.3 seconds, bounces back over 0.2
    // seconds, and then schedules the next round, so the loop never stops on its own.
    AnimateAndThen(EaseOutSine(TweenY(this.unit_image, 0.05f, (this.unit_image_y - 3))), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
      return AnimateAndThen(EaseInSine(TweenY(this.unit_image, 0.3f, (this.unit_image_y + 36))), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
        return AnimateAndThen(EaseOutBounce(TweenY(this.unit_image, 0.2f, this.unit_image_y)), true, (() => {
          this.start_congratulations();
        }));
      })));
    })));
  }

  public void update(bool animated){
    bool update_sprite = true;
    float delay;
    if ((this.unit != null)) {
      delay = 0;
      if ((!this.unit_image_visible)) {
        this.unit_image_visible = true;
        this.activate(this.unit_image);
        // Restores scale 1, since the hide path shrinks the image to 0.
        Animate(TweenS(this.unit_image, 1f, 1f), false);
        Animate(Delay(EaseOutSine(FromA(TweenA(this.unit_image, 0.3f, 1f), 0)), delay), animated);
        // Drops in from 80 above rest with a bounce while fading in from alpha 0.
        Animate(Delay(EaseOutBounce(FromY(TweenY(this.unit_image, 0.5f, this.unit_image_y), (this.unit_image_y + 80))), delay), animated);
      }
    }
    else {
      delay = 0;
      if (this.unit_image_visible) {
        this.unit_image_visible = false;
        AnimateAndThen(EaseInBack(FromS(TweenS(this.unit_image, 0.4f, 0), 1f)), animated, (() => {
          this.deactivate(this.unit_image);
        }));
        // Keeps the old sprite so the shrinking image still shows the departing unit.
        update_sprite = false;
        delay = 0.3f;
      }
    }
    if ((this.unit != null)) {
      if ((!this.shadow_visible)) {
        this.shadow_visible = true;
        this.activate(this.shadow);
        Animate(Delay(EaseOutSine(TweenA(this.shadow, 0.3f, 1f)), 0.45f), animated);
      }
    }
    else {
      if (this.shadow_visible) {
        this.shadow_visible = false;
        AnimateAndThen(EaseOutSine(TweenA(this.shadow, 0.3f, 0)), animated, (() => {
          this.deactivate(this.shadow);
        }));
      }
    }
    if (update_sprite) {
      // A name like "Red Knight" maps to the sprite "character_Red_Knight".
      this.unit_image_sprite.spriteName = ((this.unit == null) ? null : ("character_" + this.unit.name.Replace(" ", "_")));
    }
  }

  /// <summary>
  /// Also enables touch when the object has a Button, and deactivate disables it again.
  /// </summary>
  public void activate(UnityEngine.GameObject g){
    SetWidgetActive(g, true);
    Button btn;
    if ((!((UnityEngine.Object)((btn = AsButton(g))) == (UnityEngine.Object)null))) {
      btn.touchEnabled = true;
    }
  }

  public void deactivate(UnityEngine.GameObject g){
    SetWidgetActive(g, false);
    Button btn;
    if ((!((UnityEngine.Object)((btn = AsButton(g))) == (UnityEngine.Object)null))) {
      btn.touchEnabled = false;
    }
  }
}
