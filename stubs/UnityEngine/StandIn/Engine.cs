// Stand-in engine part: the driver the start program and the tests use: scenes, the player loop, input, GUI clicks and the hierarchy print.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine.StandIn
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Object> destroyQueue = new List<Object>();
		// Scene names match whatever their case, as in the engine.
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
		static readonly List<string> guiClicks = new List<string>();
		static readonly List<string> guiDrawn = new List<string>();
		static readonly List<string> guiShown = new List<string>();
		static readonly Queue<Action> inputEvents = new Queue<Action>();
		static readonly List<string> screenshots = new List<string>();
		static AsyncOperation pendingOperation;
		static bool inGui;
		static double clock;

		internal static string pendingScene;
		// An asynchronous load finishes a frame later than LoadLevel, so the scene it leaves shows once more.
		static int pendingFrames;

		/// Exceptions thrown by game code inside messages, Invoke and coroutines (logged and skipped, as Unity does).
		public static readonly List<Exception> Errors = new List<Exception>();

		/// Set once Application.Quit has been called.
		public static bool HasQuit { get; private set; }

		// ---------------------------------------------------------------- state

		/// The player quits (every object gets OnDisable and OnDestroy); then assets, time, input and Random are reset and PlayerPrefs reloaded from the folder.
		public static void Reset(string persistentDataPath)
		{
			// The player quits: every object gets its OnDisable and OnDestroy, then whatever is left is forgotten.
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.transform.parent == null) Lifecycle.Destroy(go);
			FlushDestroys();
			foreach (GameObject go in objects.ToArray()) Forget(go);
			objects.Clear();
			destroyQueue.Clear();
			Resources.assets.Clear();
			Resources.blanks.Clear();
			Lifecycle.Reset();
			Scheduler.Reset();
			guiClicks.Clear(); guiDrawn.Clear(); guiShown.Clear();
			inputEvents.Clear();
			screenshots.Clear();
			Input.current = new Touch[0];
			Input.m_mousePosition = Vector3.zero;
			pendingScene = null;
			pendingOperation = null;
			Errors.Clear();
			HasQuit = false;
			Time.m_time = Time.m_levelLoadTime = Time.m_deltaTime = 0f;
			clock = 0;
			Time.m_frameCount = 0;
			Random.seed = 0;
			Application.targetFrameRate = 60;
			Application.loadedLevelName = "";
			Debug.isDebugBuild = false;
			Directory.CreateDirectory(persistentDataPath);
			Application.persistentDataPath = persistentDataPath;
			PlayerPrefs.Load(persistentDataPath);
		}

		static void Forget(GameObject go)
		{
			go.destroyed = go.destroyPending = true;
			foreach (Component c in go.components) c.destroyed = c.destroyPending = true;
		}

		public static void Seed(int seed) { Random.seed = seed; }

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void Unregister(GameObject go) { objects.Remove(go); }

		// Live objects of the running scenes (not prefabs or placeholders), in creation order.
		internal static List<GameObject> SceneObjects()
		{
			var found = new List<GameObject>(objects.Count);
			foreach (GameObject go in objects)
				if (!go.destroyed && !go.transform.root.gameObject.isAsset) found.Add(go);
			return found;
		}

		/// Makes an empty prefab (not in the scene, gets no messages) registered at the Resources path.
		public static GameObject Prefab(string path)
		{
			GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1), true);
			Resources.Register(path, go);
			return go;
		}

		// ---------------------------------------------------------------- scenes

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		internal static void RequestScene(string name, AsyncOperation op)
		{
			if (name == null || !scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			pendingScene = name;
			pendingOperation = op;
			pendingFrames = op != null ? 1 : 0;
		}

		/// Loads a scene now: the old scene's objects go (DontDestroyOnLoad ones stay), the builder runs, then Awake; Start comes with the next frame.
		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("No scene registered as " + name);
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && !go.keepOnLoad && !go.destroyed) Lifecycle.Destroy(go);
			foreach (string registered in scenes.Keys)
				if (string.Equals(registered, name, StringComparison.OrdinalIgnoreCase)) Application.loadedLevelName = registered;
			Time.m_levelLoadTime = Time.m_time;
			Lifecycle.BeginDefer();
			try { build(); }
			finally { Lifecycle.EndDefer(); }
		}

		// ---------------------------------------------------------------- destruction

		internal static void QueueDestroy(Object obj) { destroyQueue.Add(obj); }

		internal static void DestroyNow(Object obj)
		{
			Lifecycle.Destroy(obj);
		}

		static void FlushDestroys()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] batch = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object o in batch) Lifecycle.Destroy(o);
			}
		}

		// ---------------------------------------------------------------- timing helpers

		/// Runs the action with the next frame's timers (after Update): how an answer from an outside service arrives.
		public static void Post(Action action) { Scheduler.Later(0f, action); }

		internal static void ReportException(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.ToString());
		}

		// ---------------------------------------------------------------- player loop

		static IEnumerable<MonoBehaviour> Behaviours()
		{
			return Array.ConvertAll(Object.FindObjectsOfType(typeof(MonoBehaviour)), o => (MonoBehaviour)o);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.m_enabled && b.gameObject.activeInHierarchy; }

		static void Phase(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Runs(b) && b.started) Messages.Call(b, message, null, false);
		}

		/// One player-loop frame at Time.deltaTime = 1 / Application.targetFrameRate.
		public static void Frame()
		{
			// Each frame first waits for the answers of the HTTP requests started before it, so runs repeat.
			WWW.WaitAll(TimeSpan.FromSeconds(30));
			int fps = Application.targetFrameRate > 0 ? Application.targetFrameRate : 60;
			Time.m_deltaTime = 1f / fps;
			clock += Time.m_deltaTime;
			Time.m_time = (float)clock;
			Time.m_frameCount++;
			NextInput();

			foreach (MonoBehaviour b in Behaviours())
			{
				if (!Runs(b) || b.started) continue;
				b.started = true;
				Messages.Call(b, "Start", null, false);
			}
			Phase("Update");
			Scheduler.RunTimers();
			Scheduler.RunCoroutines();
			Phase("LateUpdate");
			FlushDestroys();

			inGui = true;
			guiDrawn.Clear();
			try { Phase("OnGUI"); }
			finally { inGui = false; }
			guiShown.Clear();
			guiShown.AddRange(guiDrawn);

			FlushDestroys();
			WriteScreenshots();
			if (pendingScene != null && pendingFrames > 0) pendingFrames--;
			else if (pendingScene != null)
			{
				string name = pendingScene;
				AsyncOperation op = pendingOperation;
				pendingScene = null;
				pendingOperation = null;
				LoadScene(name);
				if (op != null) op.isDone = true;
			}
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n && !HasQuit; i++) Frame();
		}

		/// Runs frames until the condition holds (checked before each frame); false if maxFrames ran out first.
		public static bool FramesUntil(Func<bool> condition, int maxFrames)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		/// Sends OnApplicationPause(paused) to every running behaviour.
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed && b.awoken) Messages.Call(b, "OnApplicationPause", paused, true);
		}

		internal static void Quit()
		{
			if (HasQuit) return;
			foreach (MonoBehaviour b in Behaviours())
				if (!b.destroyed && b.awoken) Messages.Call(b, "OnApplicationQuit", null, false);
			HasQuit = true;
		}

		// ---------------------------------------------------------------- input

		/// A finger goes down at screen pixel (x, y), origin bottom left; each call is one frame's event, in order.
		public static void Touch(float x, float y) { inputEvents.Enqueue(() => SetTouch(TouchPhase.Began, x, y)); }

		public static void Move(float x, float y) { inputEvents.Enqueue(() => SetTouch(TouchPhase.Moved, x, y)); }

		public static void Release(float x, float y) { inputEvents.Enqueue(() => SetTouch(TouchPhase.Ended, x, y)); }

		static void NextInput()
		{
			if (Input.current.Length > 0)
			{
				Touch t = Input.current[0];
				if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled) Input.current = new Touch[0];
				else
				{
					t.phase = TouchPhase.Stationary;
					Input.current = new Touch[] { t };
				}
			}
			if (inputEvents.Count > 0) inputEvents.Dequeue()();
		}

		static void SetTouch(TouchPhase phase, float x, float y)
		{
			Vector2 p = new Vector2(x, y);
			Touch t = Input.current.Length > 0 ? Input.current[0] : new Touch();
			if (phase == TouchPhase.Began) t = new Touch();
			else if (Input.current.Length == 0) return;
			t.position = p;
			t.phase = phase;
			Input.current = new Touch[] { t };
			Input.m_mousePosition = p;
		}

		// ---------------------------------------------------------------- GUI

		/// The next GUI.Button with this label (drawn in some OnGUI) returns true, once.
		public static void ClickGui(string label) { guiClicks.Add(label); }

		/// Labels of the GUI buttons drawn in the last frame's OnGUI.
		public static IList<string> GuiButtons { get { return guiShown.ToArray(); } }

		internal static bool GuiButton(string label)
		{
			if (!inGui) return false;
			guiDrawn.Add(label);
			int i = guiClicks.IndexOf(label);
			if (i < 0) return false;
			guiClicks.RemoveAt(i);
			return true;
		}

		// ---------------------------------------------------------------- screenshots

		internal static void CaptureScreenshot(string filename) { screenshots.Add(filename); }

		// A 1x1 white PNG stands in for the picture.
		static readonly byte[] BlankPng = Convert.FromBase64String(
			"iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mP8/5+hHgAHggJ/PchI7wAAAABJRU5ErkJggg==");

		static void WriteScreenshots()
		{
			foreach (string f in screenshots)
			{
				string path = Path.IsPathRooted(f) ? f : Path.Combine(Application.persistentDataPath, f);
				File.WriteAllBytes(path, BlankPng);
			}
			screenshots.Clear();
		}

		// ---------------------------------------------------------------- the hierarchy print

		/// The active objects of the scene, indented by depth: name, local position (and scale, rotation when set), the
		/// game's components, and what components implementing IDescribe show; then the GUI drawn in the last frame.
		public static string Dump()
		{
			var sb = new StringBuilder();
			sb.AppendFormat(CultureInfo.InvariantCulture, "scene {0}  frame {1}  time {2:F2}\n", Application.loadedLevelName, Time.frameCount, Time.time);
			foreach (GameObject go in SceneObjects())
				if (go.transform.parent == null && go.activeSelf) DumpObject(go, 0, sb);
			if (guiShown.Count > 0) sb.Append("GUI ").Append('[').Append(string.Join("] [", guiShown)).Append("]\n");
			return sb.ToString();
		}

		static string F(float f)
		{
			double r = Math.Round(f, 2);
			return (r == 0 ? 0 : r).ToString("0.##", CultureInfo.InvariantCulture);
		}

		static void DumpObject(GameObject go, int depth, StringBuilder sb)
		{
			Transform t = go.transform;
			sb.Append(' ', depth * 2).Append(go.name);
			Vector3 p = t.localPosition;
			sb.Append(" (").Append(F(p.x)).Append(", ").Append(F(p.y));
			if (p.z != 0f) sb.Append(", ").Append(F(p.z));
			sb.Append(')');
			Vector3 s = t.localScale;
			if (s != Vector3.one) sb.Append(" scale(").Append(F(s.x)).Append(", ").Append(F(s.y)).Append(')');
			float rz = t.localRotation.eulerAngles.z;
			if (Mathf.Abs(rz) > 0.01f && Mathf.Abs(rz - 360f) > 0.01f) sb.Append(" rot ").Append(F(rz));
			var names = new List<string>();
			var shown = new List<string>();
			foreach (Component c in go.components)
			{
				if (c is Transform || c.destroyed) continue;
				Behaviour b = c as Behaviour;
				names.Add(b != null && !b.enabled ? "(" + c.GetType().Name + ")" : c.GetType().Name);
				IDescribe d = c as IDescribe;
				if (d != null && (b == null || b.enabled))
				{
					string text = d.Describe();
					if (!string.IsNullOrEmpty(text)) shown.Add(text);
				}
			}
			if (names.Count > 0) sb.Append(" [").Append(string.Join(", ", names)).Append(']');
			foreach (string text in shown) sb.Append(' ').Append(text);
			sb.Append('\n');
			foreach (Transform child in t.children)
				if (child.gameObject.activeSelf) DumpObject(child.gameObject, depth + 1, sb);
		}
	}
}
