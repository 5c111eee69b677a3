/*
 * Reward popup that shows a title, a message and an amount prefixed with "x" beside a mark.
 * Callers set the values through the chainable TitleName, MessageString and Amount setters before
 * Prepare runs. Prepare falls back to localized defaults when the title or message is null.
 * show_children and hide_children run the entrance and exit animations, and hiding also makes any
 * scene object named Lightning blink.
 */
using System;
using System.Text;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class PuzzleRewardOverlay : PuzzleOverlayBase
{
    public string title_name;
    public string message_string;
    public int amount;

    protected GameObject message;
    protected UILabel message_label;
    protected GameObject mark;
    protected GameObject amount_g;
    protected UILabel amount_label;

    /// <summary>
    /// Caches the children and their labels once, because Prepare and the show and hide animations
    /// read these fields rather than searching again.
    /// </summary>
    public override void Awake() {
        base.Awake();

        message       = GetChild("Message");
        message_label = message.GetComponent<UILabel>();

        mark          = GetChild("MarkLightning");
        amount_g      = GetChild("Amount");
        amount_label  = amount_g.GetComponent<UILabel>();
    }

    public override void Prepare() {
        base.Prepare();

        // Only null selects the default, so an empty string is shown as an empty title.
        title.GetComponent<UILabel>().text = title_name == null
            ? I18NModule.Localize("SPECIAL REWARD") : title_name;
        message_label.text = message_string == null
            ? I18NModule.Localize("Thanks for playing.\nYou’ve earned your special reward.") : message_string;
        // An amount of 5 becomes "x5", with no digit grouping.
        amount_label.text  = new StringBuilder("x")
            .Append(amount).ToString();
    }

    public override void show_children(bool animated) {
        // Both mark animations wait 0.3 s. The mark turns from 180 degrees while it grows from 0
        // to 1.5, and only after the growth ends does it settle elastically back to 1.
        Animate(EaseInSine(Delay(FromR(TweenR(mark, 0.3f, 0), 180f), 0.3f)), animated);
        AnimateAndThen(EaseInSine(Delay(FromS(TweenS(mark, 0.3f, 1.5f), 0), 0.3f)), animated,
                       delegate() {
                    Animate(EaseOutElastic(FromS(TweenS(mark, 0.8f, 1f), 1.5f)), animated);
                });
        Animate(EaseOutSine(Delay(FromA(TweenA(amount_g, 0.3f, 1f), 0), 0.3f)), animated);
        Animate(EaseOutSine(Delay(FromA(TweenA(message,  0.3f, 1f), 0), 0.5f)), animated);

        show_close(animated, 0.55f).LabelText(I18NModule.Localize("receive"));

        SoundEffector.Play("thunder_charge");
    }
    public override void hide_children(bool animated) {
        // On hide, the mark moves to (-186, -543) while its scale drops to zero.
        Animate(Delay(EaseInSine(TweenP(mark, 0.2f, -186f, -543f)), 0.03f), animated);
        Animate(Delay(EaseInCubic(FromS(TweenS(mark, 0.2f, 0), 1f)), 0.03f), animated);
        Animate(Delay(EaseOutSine(FromA(TweenA(amount_g, 0.3f, 0), 1f)), 0.04f), animated);
        Animate(Delay(EaseOutSine(FromA(TweenA(message,  0.3f, 0), 1f)), 0.04f), animated);

        hide_close(animated, 0.05f);

        // The search is by object name across the scene, and the blink is skipped when no such
        // object exists.
        var lightning = GameObject.Find("Lightning");
        if (lightning != null)
            lightning.GetComponent<Lightning>().Blink(0.2f);
    }

    public PuzzleRewardOverlay TitleName(string t) {
        title_name = t;
        return this;
    }

    public PuzzleRewardOverlay MessageString(string m) {
        message_string = m;
        return this;
    }

    public PuzzleRewardOverlay Amount(int a) {
        amount = a;
        return this;
    }
}
