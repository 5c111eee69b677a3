// Stand-in for NGUI's UICamera: the component on a UI camera that turns touches into the messages
// OnPress(bool), OnClick() and OnDrag(Vector2) sent to the touched object, and keeps the current touch
// for the receivers to read. There is no raycast here: the start and the tests name the touched
// object through Press, Click and Drag. As with NGUI, an object whose collider is switched off gets
// nothing.
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 lastPos;
		public Vector2 delta;
		public Vector2 totalDelta;
		public GameObject pressed;
	}

	public static MouseOrTouch currentTouch;
	public static Vector2 lastTouchPosition;
	public static Camera currentCamera;

	static readonly List<UICamera> cameras = new List<UICamera>();

	public void Awake()
	{
		cameras.Add(this);
	}

	public void OnDestroy()
	{
		cameras.Remove(this);
	}

	// OnPress(pressed) to go, as a finger goes down on it (a new touch) or comes up (the same touch).
	public static void Press(GameObject go, bool pressed)
	{
		Press(go, pressed, currentTouch != null ? currentTouch.pos : lastTouchPosition);
	}

	public static void Press(GameObject go, bool pressed, Vector2 screenPos)
	{
		if (pressed || currentTouch == null)
			currentTouch = new MouseOrTouch { pos = screenPos, lastPos = screenPos, pressed = go };
		move(screenPos);
		send(go, "OnPress", pressed);
	}

	// OnClick() to go, as a finger lifted from it without dragging away.
	public static void Click(GameObject go)
	{
		if (currentTouch == null)
			currentTouch = new MouseOrTouch { pos = lastTouchPosition, lastPos = lastTouchPosition, pressed = go };
		send(go, "OnClick", null);
	}

	// OnDrag(delta) to go, as the finger pressed on it moves by delta screen pixels.
	public static void Drag(GameObject go, Vector2 delta)
	{
		if (currentTouch == null)
			currentTouch = new MouseOrTouch { pos = lastTouchPosition, lastPos = lastTouchPosition, pressed = go };
		move(currentTouch.pos + delta);
		send(go, "OnDrag", delta);
	}

	static void move(Vector2 screenPos)
	{
		currentTouch.lastPos = currentTouch.pos;
		currentTouch.pos = screenPos;
		currentTouch.delta = currentTouch.pos - currentTouch.lastPos;
		currentTouch.totalDelta = currentTouch.totalDelta + currentTouch.delta;
		lastTouchPosition = screenPos;
	}

	static void send(GameObject go, string message, object value)
	{
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
			return;
		currentCamera = event_camera();
		if (value == null)
			go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
		else
			go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	// The camera of the first UICamera still alive, else the main camera.
	static Camera event_camera()
	{
		cameras.RemoveAll(c => c == null);
		foreach (UICamera c in cameras) {
			if (c != null)
				return c.GetComponent<Camera>();
		}
		return Camera.main;
	}
}
