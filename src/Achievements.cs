/*
 * Opens the achievement list overlay when the attached menu element is clicked.
 */
using UnityEngine;
[System.Serializable]
public partial class Achievements : MenuMonoBehaviour {
	public void OnClick() {
		PresentOverlay<AchievementListOverlay>();
	}
}
