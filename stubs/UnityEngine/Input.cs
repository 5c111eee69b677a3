// Stands in for the Unity engine's Input: one finger (and the mouse mirroring it) fed by the start or a test through Engine.Touch/Move/Release.
namespace UnityEngine
{
	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public sealed class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static Vector3 m_mousePosition;
		internal static bool mouseDown, mouseHeld, mouseUp;

		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return m_mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
	}
}
