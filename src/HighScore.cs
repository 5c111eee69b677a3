/*
 * Shows the player's high score, grouping digits so that 1234567 shows as 1,234,567 in cultures
 * that use a comma separator. Each frame, Update feeds Player.highScore to a ValueInterpolator as
 * its destination value.
 */
using System;

[Serializable]
public class HighScore : MenuMonoBehaviour {
  protected UILabel label;
  protected ValueInterpolator value_interpolator;
  public void Awake() {
    label = GetComponent<UILabel>();
    value_interpolator = GetComponent<ValueInterpolator>();
  }
  public void Start() {
    OnUpdateValue(0L);
    // Update runs once here so destinationValue already holds the high score when SyncNow is
    // called.
    Update();
    value_interpolator.SyncNow();
  }    
  public void OnUpdateValue(long val) {
    label.text = string.Format("{0:#,0}", val);
  }
  public void Update() {
    value_interpolator.destinationValue = (long)Player.highScore;
  }
}
