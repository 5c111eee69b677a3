/*
 * Sets the child Label's text to the localized word "Cancel" when the component starts.
 */
using System;
using UnityEngine;

[Serializable]
public class UseSkillCancel : MenuMonoBehaviour
{
    public void Start() {
        GetChild("Label").GetComponent<UILabel>().text
            = I18NModule.Localize("Cancel");
    }
}
