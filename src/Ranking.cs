/*
 * Opens the ranking view through PresentRanking when clicked.
 */
using System;

[Serializable]
public class Ranking : MenuMonoBehaviour {
  public void OnClick() {
    PresentRanking();
  }
}
