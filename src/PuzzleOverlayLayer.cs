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
		RemoveAllChildren();
	}
	
	public T Present<T>(bool animated) where T : PuzzleOverlayBase {
		return Present<T>(animated, null);
	}

	public void Dismiss(bool animated) {
		dismiss_at(overlaies.Count - 1, animated);
	}
	
	public void Dismiss(PuzzleOverlayBase overlay, bool animated) {
		int index = overlaies.IndexOf(overlay);
		if (index >= 0) {
			dismiss_at(index, animated);
		}
	}
	
	public void dismiss_at(int index, bool animated) {
		var overlay = overlaies[index];
		var o = overlay.gameObject;
		var background = backgrounds[index];

		overlaies.RemoveAt(index);
		backgrounds.RemoveAt(index);

		// This is captured now, because more overlays may be pushed or removed before the fade
		// finishes.
		bool empty = overlaies.Count == 0;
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
		Dismiss(o, true);
	}

	/// <summary>
	/// Pushes a T, loaded from the prefab named after its type. Its background stays clear until
	/// the overlay asks for it through backgroundHandler. The first overlay pauses the player and
	/// takes the touch from the puzzle. setup runs after Initialize and before Prepare.
	/// </summary>
	public T Present<T>(bool animated, CompilerGenerated.ObjectCallback setup) where T : PuzzleOverlayBase {
		int count = overlaies.Count;
		if (count == 0) {
			pause_for_overlays(ref player_pausing, ref puzzle_controller_touch_enabled);
		}

		// As in OverlayLayer, the background goes under the overlay and each level draws 100 higher.
		var o = add_child(prefab_for(typeof(T), "overlay"), transform);
		var background = add_child(backgroundPrefab, o.transform);
		AdjustDepth(o, count * 100);
		Animate(TweenA(background, 0.4f, 0), false);

		var overlay = component_of<T>(o);
		overlay.closeRequestedHandler = new CompilerGenerated.PuzzleOverlayCloseHandler(overlay_close_requested_handler);
		overlay.backgroundHandler = new CompilerGenerated.PuzzleOverlayCloseHandler(delegate {
			// A request after the overlay was dismissed would replace the fade-out and its callback.
			if (overlaies.Contains(overlay)) {
				Animate(EaseOutSine(TweenA(background, 0.4f, 1)), animated);
			}
		});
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
