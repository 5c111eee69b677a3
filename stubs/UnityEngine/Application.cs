// Stands in for the Unity engine's Application: scene loading through the stand-in's scene registry, an Android phone's platform facts.
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Application
	{
		public static string persistentDataPath { get; set; } = "save";
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string loadedLevelName { get; internal set; } = "";

		public static int targetFrameRate { get; set; } = 60;

		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }

		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation op = new AsyncOperation();
			Engine.RequestScene(levelName, op);
			return op;
		}

		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }

		public static void CaptureScreenshot(string filename) { Engine.CaptureScreenshot(filename); }

		public static void Quit() { Engine.Quit(); }
	}
}
