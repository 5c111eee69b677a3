/*
 * Shows the daily reward popup that refills the free lightning icons. Awake caches the children
 * once, Prepare sets the localized texts, and show_children fades them in and animates only the
 * slots from oldValue up to the clamped total. OldValue and Amount must therefore be set before
 * the overlay is shown.
 */
using CompilerGenerated;
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PuzzleDailyRewardOverlay : PuzzleOverlayBase
{
	public int oldValue;
	public int amount;
	protected GameObject message;
	protected UILabel message_label;
	protected GameObject lightning;
	protected List lightnings;

	public override void Awake()
	{
		base.Awake();
		message = GetChild("Message");
		message_label = message.GetComponent<UILabel>();
		lightning = GetChild("Lightning");
		lightnings = new List();
		// Children are looked up as L_0 upward, so a list index equals its slot number and
		// show_children can index the list directly.
		for (int n = 0; n < Player.FREE_LIGHTNING_MAX; n++)
		{
			lightnings.Add(GetChild(lightning, "L_" + n));
		}
	}

	public override void Prepare()
	{
		base.Prepare();
		title.GetComponent<UILabel>().text = I18NModule.Localize("DAILY REWARD");
		message_label.text = I18NModule.Localize("Thanks for playing!\nYour lightnings have all recoverd.");
		// The text is reassigned just above, so repeated Prepare calls never stack the hint.
		if (!Player.isLightningUnlocked) message_label.text += I18NModule.Localize("\n\n*Lightning can be used after you reach stage 4.");
	}

	public override void show_children(bool animated)
	{
		Animate(EaseOutSine(Delay(FromA(TweenA(lightning, 0.3f, 1f), 0), 0.3f)), animated);
		Animate(EaseOutSine(Delay(FromA(TweenA(message, 0.3f, 1f), 0), 0.5f)), animated);
		show_close(animated, 0.55f).LabelText(I18NModule.Localize("OK"));
		SoundEffector.Play("thunder_charge");

		// With oldValue 3, amount 5 and a maximum of 5, newValue is 5: slots 3 and 4 animate with
		// stagger 0 and 1, and slots below 3 are left untouched.
		int newValue = Mathf.Min(Player.FREE_LIGHTNING_MAX, oldValue + amount);
		for (int i = oldValue; i < newValue; i++)
		{
			recover_lightning(lightnings[i] as GameObject, i - oldValue);
		}
		for (int i = newValue; i < Player.FREE_LIGHTNING_MAX; i++)
		{
			(lightnings[i] as GameObject).GetComponent<UISprite>().spriteName = "mark_lightning_base_l";
		}
	}

	public void recover_lightning(GameObject lightning, int n)
	{
		UISprite sprite = lightning.GetComponent<UISprite>();
		sprite.spriteName = "mark_lightning_base_l";
		// Each later slot's rotation runs 0.06 s longer, so icons finish one after another; only
		// then is the lit sprite set and the icon popped to scale 1.8 and eased back to 1.
		AnimateAndThen(TweenR(lightning, 0.8f + n * 0.06f, 0), true, new VoidCallback(() =>
		{
			sprite.spriteName = "mark_lightning_l";
			AnimateAndThen(EaseOutExpo(TweenS(lightning, 0.08f, 1.8f)), true, new VoidCallback(() => EaseOutBack(TweenS(lightning, 0.4f, 1f))));
		}));
	}

	public override void hide_children(bool animated)
	{
		Animate(Delay(EaseOutSine(FromA(TweenA(lightning, 0.3f, 0), 1f)), 0.04f), animated);
		Animate(Delay(EaseOutSine(FromA(TweenA(message, 0.3f, 0), 1f)), 0.04f), animated);
		hide_close(animated, 0.05f);
	}

	public PuzzleDailyRewardOverlay OldValue(int o)
	{
		oldValue = o;
		return this;
	}

	public PuzzleDailyRewardOverlay Amount(int a)
	{
		amount = a;
		return this;
	}
}
