using UnityEngine;
using System.Collections;
using Boo.Lang;

[System.Serializable]
public partial class PuzzleOverlayLayer : MenuMonoBehaviour {
	/// <summary>
	/// Puzzle variant of the overlay stack, using the same index pairing between backgrounds and
	/// overlays.
	/// </summary>
	public GameObject backgroundPrefab = null;
	
	protected List<GameObject> backgrounds = new List<GameObject>();
	protected List<PuzzleOverlayBase> overlaies = new List<PuzzleOverlayBase>();
	protected bool puzzle_controller_touch_enabled = false;
	protected bool player_pausing = false;
	
	public PuzzleOverlayLayer() {
	}
	
	public void Awake() {
		var self = this;

		self.RemoveAllChildren();
	}
	
	public T Present<T>(bool animated) where T : PuzzleOverlayBase {
		var self = this;

		return self.Present<T>(animated, null);
	}

	public void Dismiss(bool animated) {
		var self = this;

		self.dismiss_at(((ICollection)overlaies).Count - 1, animated);
	}
	
	public void Dismiss(PuzzleOverlayBase overlay, bool animated) {
		var self = this;

		int index = overlaies.IndexOf(overlay);
		if (index >= 0) {
			self.dismiss_at(index, animated);
		}
	}
	
	public void dismiss_at(int index, bool animated) {
		var overlay = (PuzzleOverlayBase)overlaies[index];
		var o = overlay.gameObject;
		var background = (GameObject)backgrounds[index];

		overlaies.RemoveAt(index);
		backgrounds.RemoveAt(index);

		// This is captured now, because more overlays may be pushed or removed before the fade
		// finishes.
		bool empty = ((ICollection)overlaies).Count == 0;
		overlay.Hide(animated);
		// Unlike OverlayLayer, touch and pause are restored only when the background fade ends,
		// and Closed runs just before the object is destroyed.
		AnimateAndThen(
			EaseOutSine(
				TweenA(background, 0.4f, 0)
			),
			animated,
			new CompilerGenerated.VoidCallback(delegate {
				if (empty) {
					if (puzzle_controller_touch_enabled) {
						PuzzleController p;
						if ((p = GetPuzzleController()) != null) {
							p.isTouchEnable = true;
						}
						puzzle_controller_touch_enabled = false;
					}

					if (!player_pausing) {
						Player.isPausing = player_pausing;
					}
				}
				overlay.Closed();
				Destroy(o);
			})
		);

	}
	
	public void overlay_close_requested_handler(PuzzleOverlayBase o) {
		var self = this;

		self.Dismiss(o, true);
	}
}
