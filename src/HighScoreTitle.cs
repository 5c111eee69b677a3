/*
 * Sets the high score heading each frame and adds the rank when it is non-zero. It calls load_rank
 * when needsReload is set or the local user's sign-in state changes.
 */
using System;
using UnityEngine;

[Serializable]
public class HighScoreTitle : MenuMonoBehaviour {
  [System.NonSerialized]
  public static bool needsReload;
  protected UILabel label;
  protected long rank;

  protected bool auth_state;
  public void Awake() {
    label = GetComponent<UILabel>();
  }
  public void Update() {
    if(needsReload || auth_state != Social.localUser.authenticated) {
      load_rank();
    }

    // The state is remembered after the comparison, so only a change between frames triggers
    // load_rank.
    auth_state = Social.localUser.authenticated;

    // For a rank of 42, the formatted "42" is passed to Localize as the first argument for "HIGH
    // SCORE (#%0)".
    label.text = ((int)rank != 0) ?
      I18NModule.Localize("HIGH SCORE (#%0)", new object[] { string.Format("{0:#,0}", rank) }) : I18NModule.Localize("HIGH SCORE");
  }
  public void load_rank() {
  }
}
