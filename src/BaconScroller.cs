using UnityEngine;

/// <summary>
/// A container dragged up and down by a touch that begins inside it (UpdateTouchEvent hands it
/// the touch); its children move with it, and its content stays between its top and the bottom
/// of the screen.
/// </summary>
[System.Serializable]
public class BaconScroller : BaconPlain {
	// How far the content is dragged, in Bacon pixels (negative: moved up).
	protected float scroll;
	protected float drag_start_scroll;
	protected bool is_dragging;

	public static BaconScroller Create(BaconScrollType type) {
		return (BaconScroller)create_node(null, "BaconScroller", typeof(BaconScroller));
	}

	protected override void touched(BaconTouch touch) {
		Vector2 top_left = layout_position() - new Vector2(0, scroll);
		if (touch.isBegan) {
			drag_start_scroll = scroll;
			is_dragging = top_left.x <= touch.beganPosition.x && touch.beganPosition.x < top_left.x + width
				&& top_left.y <= touch.beganPosition.y && touch.beganPosition.y < top_left.y + height;
		}
		if (is_dragging) {
			float lowest = Mathf.Min(0, Bacon.screen.height - top_left.y - height);
			scroll = Mathf.Clamp(drag_start_scroll + touch.baconPosition.y - touch.beganPosition.y, lowest, 0);
			apply_position();
			is_dragging = !touch.isEnded;
		}
	}

	protected override float shown_y {
		get { return node_position.y + scroll; }
	}
}
