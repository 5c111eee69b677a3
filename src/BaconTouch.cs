using UnityEngine;

/// <summary>
/// The fingers on the screen in Bacon space, polled from the engine's Input once a frame by
/// InputDevice. touches[0] is always there: the first finger, or the mouse's left button when no
/// finger is down; a slot with no finger has none of its flags set.
/// </summary>
[System.Serializable]
public class BaconTouch {
	public static BaconTouch[] touches = new BaconTouch[] { new BaconTouch() };

	public bool isBegan;
	public bool isMoved;
	public bool isEnded;
	public Vector2 baconPosition;
	public Vector2 beganPosition;

	public static void InputDevice() {
		if (Input.touchCount > touches.Length) {
			BaconTouch[] more = new BaconTouch[Input.touchCount];
			touches.CopyTo(more, 0);
			for (int i = touches.Length; i < more.Length; i++) {
				more[i] = new BaconTouch();
			}
			touches = more;
		}
		for (int i = 0; i < touches.Length; i++) {
			if (i < Input.touchCount) {
				Touch t = Input.GetTouch(i);
				touches[i].set_phase(t.phase, t.position);
			} else if (i == 0 && Input.GetMouseButtonDown(0)) {
				touches[i].set_phase(TouchPhase.Began, Input.mousePosition);
			} else if (i == 0 && Input.GetMouseButtonUp(0)) {
				touches[i].set_phase(TouchPhase.Ended, Input.mousePosition);
			} else if (i == 0 && Input.GetMouseButton(0)) {
				bool moved = touches[i].baconPosition != Bacon.ScreenToBacon(Input.mousePosition);
				touches[i].set_phase(moved ? TouchPhase.Moved : TouchPhase.Stationary, Input.mousePosition);
			} else {
				touches[i].isBegan = touches[i].isMoved = touches[i].isEnded = false;
			}
		}
	}

	protected void set_phase(TouchPhase phase, Vector2 screen_position) {
		baconPosition = Bacon.ScreenToBacon(screen_position);
		isBegan = phase == TouchPhase.Began;
		isMoved = phase == TouchPhase.Moved;
		isEnded = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
		if (isBegan) {
			beganPosition = baconPosition;
		}
	}
}
