// Stands in for the Unity engine's Input: one finger (and the mouse mirroring it) fed by the start or a test through Engine.Touch/Move/Release.
namespace UnityEngine
{
	public struct Touch
	{
		public Vector2 position { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public sealed class Input
	{
		internal static Touch[] current = new Touch[0];
		internal static Vector3 m_mousePosition;

		public static int touchCount { get { return current.Length; } }
		public static Touch GetTouch(int index) { return current[index]; }
		public static Vector3 mousePosition { get { return m_mousePosition; } }
		public static bool GetMouseButton(int button) { return button == 0 && current.Length > 0 && current[0].phase != TouchPhase.Ended; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Began; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && current.Length > 0 && current[0].phase == TouchPhase.Ended; }
	}
}
