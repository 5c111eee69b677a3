/*
 * Drives the "stack lightning" upgrade button. Start fills the labels from GameEnv constants and
 * the optional inactive_text, and SetStackSize and SetInactive update the display afterward.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class LightningStack : MenuMonoBehaviour{
	protected string inactive_text;
	public void Start() {
		// The scale constant is turned into a whole percent by truncation, for example a default
		// of 0.3 shows 30.
		this.GetChild("Label").GetComponent<UILabel>().text = I18NModule.Localize("Upgrade for %0%\nof your highscore", new object[]{
			((int)(GameEnv.const_single("stack_lightning_scale", 0.3f) * 100)).ToString(),
		});
		this.GetChild("Lightning").GetComponent<UILabel>().text = GameEnv.const_int("stack_lightning", 3).ToString();
		this.GetChild("InactiveLabel").GetComponent<UILabel>().text = this.inactive_text != null ? this.inactive_text : I18NModule.Localize("Can upgrade only\nSwords");
	}
	public void SetStackSize(int s) {
		// Uses thousands grouping in the current culture, for example 12345 shows as 12,345 under
		// en-US.
		this.GetChild("StackSize").GetComponent<UILabel>().text = string.Format("{0:#,0}", s);
	}
	public void SetInactive(bool v) {
		SetWidgetActive(this.GetChild("Inactive"), v);
		SetWidgetActive(this.GetChild("InactiveLabel"), v);
		AsButton(this.gameObject).touchEnabled = !v;
	}
	/// <summary>
	/// Only takes effect if called before Start, because Start reads inactive_text once.
	/// </summary>
	public void CantStack() {
		this.inactive_text = I18NModule.Localize("You have enough\nstacked sword");
	}
}
