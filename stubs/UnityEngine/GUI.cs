// Stands in for the Unity engine's immediate-mode GUI: a button returns true once after the start or a test clicked its label.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Engine.GuiButton(text); }
		public static void Label(Rect position, string text) { Engine.GuiLabel(text); }
		public static void Label(Rect position, string text, GUIStyle style) { Engine.GuiLabel(text); }
		public static void Box(Rect position, string text) { Engine.GuiLabel(text); }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public GUIStyle() { }
		public GUIStyle(GUIStyle other) { fontSize = other.fontSize; fontStyle = other.fontStyle; alignment = other.alignment; }
	}
}
