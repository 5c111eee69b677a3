using System;
using UnityEngine;

[Serializable]
public class UseSkillConfirm : MenuMonoBehaviour
{
    public void Start() {
        GetChild("Label").GetComponent<UILabel>().text
            = I18NModule.Localize("Use the skill");
    }

    /// <summary>
    /// Shows lightning as a plain number without grouping.
    /// </summary>
    public void Lightning(int lightning) {
        GetChild("Lightning").GetComponent<UILabel>().text
            = new System.Text.StringBuilder().Append(lightning).ToString();
    }
}
