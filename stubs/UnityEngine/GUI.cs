// Stands in for the Unity engine's immediate-mode GUI: a button returns true once after the start or a test clicked its label.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class GUI
	{
		public static bool Button(Rect position, string text) { return Engine.GuiButton(text); }
	}
}
