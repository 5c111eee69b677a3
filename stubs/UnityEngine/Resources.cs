// Stands in for the Unity engine's Resources: registered assets, else a blank placeholder named after the path's last part.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly Dictionary<string, Object> blanks = new Dictionary<string, Object>();

		// Registers a real asset; a GameObject leaves the scene and becomes a prefab (no messages, not found by Find).
		public static void Register(string path, Object asset)
		{
			GameObject go = asset as GameObject;
			if (go != null) go.transform.root.gameObject.isAsset = true;
			assets[path] = asset;
		}

		public static Object Load(string path) { return Load(path, typeof(Object)); }

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object found;
			if (assets.TryGetValue(path, out found))
			{
				GameObject go = found as GameObject;
				if (go != null && typeof(Component).IsAssignableFrom(systemTypeInstance)) return go.GetComponent(systemTypeInstance);
				return systemTypeInstance.IsInstanceOfType(found) ? found : null;
			}
			Type type = systemTypeInstance == typeof(Object) ? GuessType(path) : systemTypeInstance;
			string key = path + "|" + type.FullName;
			if (!blanks.TryGetValue(key, out found))
			{
				found = Blank(path.Substring(path.LastIndexOf('/') + 1), type);
				blanks[key] = found;
			}
			return found;
		}

		// What kind of file would stand at the path: its folder says it.
		static Type GuessType(string path)
		{
			string p = "/" + path.ToLowerInvariant();
			if (p.Contains("/texture")) return typeof(Texture2D);
			if (p.Contains("/sound") || p.Contains("/bgm") || p.Contains("/se/")) return typeof(AudioClip);
			return typeof(GameObject);
		}

		static Object Blank(string name, Type type)
		{
			if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				GameObject go = new GameObject(name, true);
				go.placeholder = true;
				return type == typeof(GameObject) ? (Object)go : go.GetComponent(type);
			}
			Object blank = (Object)Activator.CreateInstance(type == typeof(Texture) ? typeof(Texture2D) : type, true);
			blank.name = name;
			return blank;
		}

		public static Object[] LoadAll(string path, Type systemTypeInstance)
		{
			string prefix = path.TrimEnd('/') + "/";
			var found = new List<Object>();
			foreach (KeyValuePair<string, Object> e in assets)
				if (e.Key.StartsWith(prefix) && e.Key.IndexOf('/', prefix.Length) < 0 && systemTypeInstance.IsInstanceOfType(e.Value))
					found.Add(e.Value);
			return found.ToArray();
		}
	}
}
