/*
 * Base cell for overlay rows. It holds arbitrary data and forwards press and drag events to
 * optional handlers, doing nothing when no handler is set.
 */
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class OverlayCell : MenuMonoBehaviour {
	public object data = null;
	public CompilerGenerated.BoolHandler pressHandler = null;
	public CompilerGenerated.VoidCallback dragHandler = null;
	
	public OverlayCell() {
	}

	public virtual float cellHeight {
		get {
			return 1.0f;
		}
	}
	
	public void OnPress(bool active) {
		if (pressHandler != null) {
			pressHandler(active);
		}
	}
	
	public void OnDrag() {
		if (dragHandler != null) {
			dragHandler();
		}
	}

	public OverlayCell Data(object d) {
		data = d;
		return this;
	}
}
