using UnityEngine;

[System.Serializable]
public partial class BottomUpMeter : MenuMonoBehaviour {
	// Update is called once per frame
	public void Update () {
		// Stretches the meter horizontally to the remaining bottom-up fraction every frame.
		var sx = GameParam.bottomUpTimeScale;
		var scale = transform.localScale;
		scale.x = sx;
		transform.localScale = scale;
	}
}
