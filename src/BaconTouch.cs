using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The fingers on the screen, polled from the engine's Input once a frame by InputDevice, in
/// Bacon space. Without touches the mouse's left button stands in for a finger.
/// </summary>
[System.Serializable]
public class BaconTouch {
	[System.NonSerialized]
	protected static int MOUSE_ID = -1;

	public static BaconTouch[] touches = new BaconTouch[0];

	public int fingerId;
	public bool isBegan;
	public bool isMoved;
	public bool isEnded;
	public Vector2 baconPosition;
	public Vector2 beganPosition;

	public static void InputDevice() {
		List<BaconTouch> polled = new List<BaconTouch>();
		if (Input.touchCount > 0) {
			for (int i = 0; i < Input.touchCount; i++) {
				Touch t = Input.GetTouch(i);
				polled.Add(track(t.fingerId, t.phase, t.position));
			}
		} else if (Input.GetMouseButtonDown(0)) {
			polled.Add(track(MOUSE_ID, TouchPhase.Began, Input.mousePosition));
		} else if (Input.GetMouseButtonUp(0)) {
			polled.Add(track(MOUSE_ID, TouchPhase.Ended, Input.mousePosition));
		} else if (Input.GetMouseButton(0)) {
			BaconTouch last = find(MOUSE_ID);
			bool moved = last == null || last.baconPosition != Bacon.ScreenToBacon(Input.mousePosition);
			polled.Add(track(MOUSE_ID, moved ? TouchPhase.Moved : TouchPhase.Stationary, Input.mousePosition));
		}
		touches = polled.ToArray();
	}

	protected static BaconTouch find(int id) {
		foreach (BaconTouch t in touches) {
			if (t.fingerId == id && !t.isEnded) {
				return t;
			}
		}
		return null;
	}

	protected static BaconTouch track(int id, TouchPhase phase, Vector2 screen_position) {
		BaconTouch touch = find(id);
		if (touch == null) {
			touch = new BaconTouch();
			touch.fingerId = id;
		}
		touch.baconPosition = Bacon.ScreenToBacon(screen_position);
		touch.isBegan = phase == TouchPhase.Began;
		touch.isMoved = phase == TouchPhase.Moved;
		touch.isEnded = phase == TouchPhase.Ended || phase == TouchPhase.Canceled;
		if (touch.isBegan) {
			touch.beganPosition = touch.baconPosition;
		}
		return touch;
	}
}
