using UnityEngine;
using Boo.Lang;

[System.Serializable]
public partial class OverlayLayer : MenuMonoBehaviour {
	/// <summary>
	/// Stack of overlays. Each overlay has a background at the same index in backgrounds, and both
	/// lists must stay in step.
	/// </summary>
	public GameObject backgroundPrefab = null;
	public GameObject overlayPrefab = null;
	
	protected List<GameObject> backgrounds = new List<GameObject>();
	protected List<OverlayBase> overlaies = new List<OverlayBase>();
	protected bool puzzle_controller_touch_enabled = false;
	protected bool player_pausing = false;
	
	public OverlayLayer() {
	}
	
	public void Awake() {
		RemoveAllChildren();
	}

	public T Present<T>(bool animated) where T : OverlayBase {
		return Present<T>(animated, null);
	}

	/// <summary>
	/// Dismisses the topmost overlay. The stack must not be empty, or the index is -1.
	/// </summary>
	public void Dismiss(bool animated) {
		dismiss_at(overlaies.Count - 1, animated);
	}
	
	public void Dismiss(OverlayBase overlay, bool animated) {
		// Overlays not in the stack are ignored.
		int index = overlaies.IndexOf(overlay);
		if (index >= 0) {
			dismiss_at(index, animated);
		}
	}

	public void dismiss_at(int index, bool animated) {
		var overlay = overlaies[index];
		var o = overlay.gameObject;
		var background = backgrounds[index];

		// Both entries are removed at once so the indices stay paired for the next dismissal.
		overlaies.RemoveAt(index);
		backgrounds.RemoveAt(index);

		// Touch and pause state are restored at once, when the last overlay leaves, not after the
		// animations finish.
		if (overlaies.Count == 0) {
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

		bool background_closed = false;
		bool overlay_closed = false;

		// The overlay object is destroyed only after both the background fade and the overlay's
		// hide have reported back, in either order.
		var closed = new CompilerGenerated.VoidCallback(delegate {
			if (background_closed && overlay_closed) {
				Destroy(o);
			}
		});

		AnimateAndThen(
			EaseOutSine(
				TweenA(background, 0.4f, 0)
			),
			animated,
			new CompilerGenerated.VoidCallback(delegate {
				background_closed = true;
				closed();
			})
		);

		overlay.Hide(animated, new CompilerGenerated.VoidCallback(delegate {
			overlay.Closed();
			overlay_closed = true;
			closed();
		}));
	}
	
	public void overlay_close_requested_handler(OverlayBase o) {
		Dismiss(o, true);
	}

	/// <summary>
	/// Pushes a T on the stack above a fading-in background. The first overlay pauses the player
	/// and takes the touch from the puzzle; dismiss_at gives both back when the last one leaves.
	/// setup runs after Initialize and before Prepare.
	/// </summary>
	public T Present<T>(bool animated, CompilerGenerated.ObjectCallback setup) where T : OverlayBase {
		int count = overlaies.Count;
		if (count == 0) {
			pause_for_overlays(ref player_pausing, ref puzzle_controller_touch_enabled);
		}

		// The background goes under the overlay, so destroying the overlay takes it along. Each
		// level of the stack draws 100 above the one below it.
		var o = add_child(overlayPrefab, transform);
		var background = add_child(backgroundPrefab, o.transform);
		AdjustDepth(o, count * 100);
		Animate(EaseOutSine(FromA(TweenA(background, 0.4f, 1), 0)), animated);

		var overlay = component_of<T>(o);
		overlay.closeRequestedHandler = new CompilerGenerated.OverlayCloseHandler(overlay_close_requested_handler);
		backgrounds.Add(background);
		overlaies.Add(overlay);

		overlay.Initialize();
		if (setup != null) {
			setup(overlay);
		}
		overlay.Prepare();
		overlay.Show(animated);
		return overlay;
	}
}
