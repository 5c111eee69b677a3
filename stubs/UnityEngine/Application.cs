// Stands in for the Unity engine's Application: scene loading through the stand-in's scene registry, an Android phone's platform facts.
using System.IO;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Application
	{
		static int m_targetFrameRate = 60;

		public static string persistentDataPath { get; set; } = "save";
		public static string temporaryCachePath { get { return Path.Combine(persistentDataPath, "cache"); } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isMobilePlatform { get { return true; } }
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return Engine.SceneIndex(loadedLevelName); } }
		public static bool isLoadingLevel { get { return Engine.pendingScene != null; } }
		public static string systemLanguage { get { return "Japanese"; } }
		public static bool runInBackground { get; set; }

		public static int targetFrameRate
		{
			get { return m_targetFrameRate; }
			set { m_targetFrameRate = value; }
		}

		public static void LoadLevel(string name) { Engine.RequestScene(name, null); }

		public static void LoadLevel(int index) { LoadLevel(Engine.SceneName(index)); }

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
