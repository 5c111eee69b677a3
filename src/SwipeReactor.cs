/*
 * Turns horizontal NGUI drags into swipe messages: OnDrag reports the running x offset as
 * OnSwipeDrag, and release classifies it into a Direction sent as OnSwipeEnd.
 */
using UnityEngine;
using System;

[System.Serializable]
public partial class SwipeReactor : MenuMonoBehaviour {
	public enum Direction {
		None, LeftToRight, RightToLeft
	}

	public float threshold = 120.0f;
	public float velocityThreshold = 5.0f;
	public float minThreshold = 30.0f;

	protected float prev_drag_delta;
	protected float velocity;

	public void OnPress(bool is_pressed) {
		if(is_pressed)
			prev_drag_delta = velocity = 0;
		else {
			var delta = drag_delta();
			track_drag_delta(delta);

			Direction direction = Direction.None;
			// The drag needs abs(delta) above minThreshold, then either above threshold or a fast
			// last movement: delta -80 with velocity -6 is RightToLeft, while delta 80 with
			// velocity 2 is None.
			if(Mathf.Abs(delta) > minThreshold) {
				if(Mathf.Abs(delta) > threshold || Mathf.Abs(velocity) >= velocityThreshold) {
					if(delta < 0)
						direction = Direction.RightToLeft;
					else
						direction = Direction.LeftToRight;
				}
			}

			SendMessage( "OnSwipeEnd", direction, SendMessageOptions.DontRequireReceiver );
		}
	}

	public void OnDrag() {
		var delta = drag_delta();
		track_drag_delta(delta);

		SendMessage( "OnSwipeDrag", delta, SendMessageOptions.DontRequireReceiver );
	}

	public float drag_delta() {
		return UICamera.currentTouch.totalDelta.x;
	}

	public void track_drag_delta(float delta) {
		var diff = delta - prev_drag_delta;
		prev_drag_delta = delta;
		// Moves halfway toward the latest per-call change, so velocity 4 and diff 10 give 7.
		velocity += ((diff) - velocity) * 0.5f;
	}
}
