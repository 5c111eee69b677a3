/*
 * A button cell for one stage in a list, set up through chainable setters that each return the
 * cell. Awake finds the "Check" and "Line" children. Locked, Cleared and Current then choose the
 * colours and the check sprite. ClearEffect and UnlockEffect play the animations for a stage that
 * becomes cleared or unlocked, each timed from base_effect_delay (1.3 s). Colours are packed
 * integers handed to color, labelColor or RGB.
 */
using System;
using System.Text;

using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class StageSelectCell : OverlayLabeledButtonCell {
    protected int stage_number;
    protected GameObject check;
    protected GameObject line;
    
    public StageSelectCell() {
    }

    
    /// <summary>
    /// Setting the number also relabels the cell through the localized "Stage %0" template, with
    /// the number's decimal text as the argument.
    /// </summary>
    public int stageNumber {
        get {
            return this.stage_number;
        }
        set {
            this.stage_number = value;
            this.labelText = I18NModule.Localize("Stage %0", new System.Object[] {
                new System.Text.StringBuilder().Append(value).ToString()});
        }
    }
    
    public override void Awake() {
        base.Awake();
        this.check = this.GetChild("Check");
        this.line = this.GetChild("Line");
        UISprite line_sprite = this.line.GetComponent<UISprite>();
        // The line colour is fixed here; Locked(true) hides the line rather than changing its
        // colour.
        line_sprite.color = new Color32(((byte)(153)), ((byte)(204)), ((byte)(51)), ((byte)(255)));
    }
    
    public StageSelectCell StageNumber(int s) {
        this.stageNumber = s;
        return this;
    }
    
    /// <summary>
    /// Virtual so subclasses can supply other colours; Locked(false) and UnlockEffect both read
    /// these, so the static and animated looks stay the same.
    /// </summary>
    public virtual int active_color() {
        return 14221240;
    }
    
    public virtual int active_label_color() {
        return 20595;
    }
    
    public virtual StageSelectCell Locked(bool b) {
        // Locking hides the check and line, but unlocking only restores the colours and leaves
        // visibility unchanged; UnlockEffect is what turns them back on.
        if (b) {
            MenuMonoBehaviour.SetWidgetActive(this.check, false);
            MenuMonoBehaviour.SetWidgetActive(this.line, false);
            this.color = 10079283;
            this.labelColor = 1343508;
        } else {
            this.color = (uint)this.active_color();
            this.labelColor = (uint)this.active_label_color();
        }
        return this;
    }
    
    public virtual StageSelectCell Cleared(bool b) {
        // Cleared(false) does nothing, so it does not undo a checked sprite set earlier.
        if ((b)) {
            UISprite component = this.check.GetComponent<UISprite>();
            component.spriteName = "mark_stage_checked";
        }
        return this;
    }
    
    public virtual StageSelectCell Current(bool b) {
        // Current(false) leaves the colour as it was.
        if (b) {
            this.color = 13428883;
        }
        return this;
    }
    
    public float base_effect_delay() {
        return 1.3f;
    }
    
    public virtual void ClearEffect() {
        // After 1.3 s the check grows to scale 2 over 0.1 s; PlayClearedEffect then swaps in the
        // checked sprite and eases the check back to 1.
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenS(this.check, 0.1f, 2f), this.base_effect_delay())), true, new CompilerGenerated.VoidCallback(this.PlayClearedEffect));
    }
    
    public virtual void UnlockEffect() {
        MenuMonoBehaviour.SetWidgetActive(this.check, true);
        MenuMonoBehaviour.SetWidgetActive(this.line, true);
        // The check and line start collapsed (check at scale zero, line at zero height) so the
        // tweens below grow them in.
        this.check.transform.localScale = Vector3.zero;
        Vector3 line_scale = this.line.transform.localScale;
        line_scale.y = 0f;
        this.line.transform.localScale = line_scale;
        // Steps are staggered from the base delay: the line grows at +0.15 s, the colours change
        // at +0.2 s, and the check pops at +0.45 s, that is 1.75 s after the call.
        MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenS(this.line, 0.8f, 1f), this.base_effect_delay() + 0.15f));
        // Unlike ClearEffect, this returns the check to scale 1 through CreateClearTween without
        // switching to the checked sprite.
        MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenS(this.check, 0.1f, 2f), this.base_effect_delay() + 0.45f)), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(this.CreateClearTween)));
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenC(this.gameObject, 0.6f, MenuMonoBehaviour.RGB((uint)this.active_color())), this.base_effect_delay() + 0.2f));
        MenuMonoBehaviour.EaseOutCubic(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenC(this.label.gameObject, 0.8f, MenuMonoBehaviour.RGB((uint)this.active_label_color())), this.base_effect_delay() + 0.2f));
    }
    
    public StageSelectCell Color(uint c) {
        this.color = c;
        return this;
    }
    
    public StageSelectCell LabelColor(uint c) {
        this.labelColor = c;
        return this;
    }
    
    public StageSelectCell LabelText(string t) {
        this.labelText = t;
        return this;
    }
    
    public StageSelectCell ClickHandler(CompilerGenerated.CellClickHandler f) {
        this.clickHandler = f;
        return this;
    }
    
    internal void PlayClearedEffect() {
        this.Cleared(true);
        MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.TweenS(this.check, 0.3f, 1f));
    }
    
    /// <summary>
    /// The same settle tween as PlayClearedEffect, returned so that AnimateAndThen can chain it.
    /// </summary>
    internal UITweener CreateClearTween() {
        return MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.TweenS(this.check, 0.3f, 1f));
    }
}
