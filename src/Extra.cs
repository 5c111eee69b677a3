/*
 * Presents the extra overlay when the attached menu element is clicked.
 */
using UnityEngine;

[System.Serializable]
public partial class Extra : MenuMonoBehaviour {
	public void OnClick() {
		PresentOverlay<ExtraOverlay>();
	}
}
