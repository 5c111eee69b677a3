[System.Serializable]
public class SetCameraRect : BaconMonoBehaviour {
	public void Awake() {
		float o = Bacon.marginWidth;
		UnityEngine.Rect rect = camera.rect;
		rect.x = o;
		rect.width = 1 - o * 2;
		camera.rect = rect;
	}
}
