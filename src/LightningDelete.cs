/*
 * Drives the "collect this tile" button: Start fills the two localized labels, and SetInactive
 * toggles the greyed overlay and label while switching off button touch when inactive.
 */
using System;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class LightningDelete : MenuMonoBehaviour{
	public void Start() {
		this.GetChild("Label").GetComponent<UILabel>().text = I18NModule.Localize("Collect this tile");
		this.GetChild("InactiveLabel").GetComponent<UILabel>().text = I18NModule.Localize("Can not collect\nSwords");
	}
	public void SetInactive(bool v) {
		// Passing true shows the overlay and label and disables touch. False reverses all three.
		SetWidgetActive(this.GetChild("Inactive"), v);
		SetWidgetActive(this.GetChild("InactiveLabel"), v);
		AsButton(this.gameObject).touchEnabled = !v;
	}
}
