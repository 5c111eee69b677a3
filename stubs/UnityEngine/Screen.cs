// Stands in for the Unity engine's Screen: a fixed 640x1136 portrait phone screen.
namespace UnityEngine
{
	public sealed class Screen
	{
		public static int width { get { return 640; } }
		public static int height { get { return 1136; } }
	}
}
