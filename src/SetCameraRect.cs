/// <summary>
/// Insets the camera viewport by Bacon.marginWidth on each side; a margin of 0.1 gives x 0.1 and
/// width 0.8.
/// </summary>
[System.Serializable]
public class SetCameraRect : BaconMonoBehaviour {
	public void Awake() {
		float margin = Bacon.marginWidth;
		UnityEngine.Rect rect = camera.rect;
		rect.x = margin;
		rect.width = 1 - margin * 2;
		camera.rect = rect;
	}
}
