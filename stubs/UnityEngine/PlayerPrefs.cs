// Stands in for the Unity engine's PlayerPrefs: kept in PlayerPrefs.json under Application.persistentDataPath, written on every change.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public sealed class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string file;

		internal static void Load(string folder)
		{
			file = Path.Combine(folder, "PlayerPrefs.json");
			values = new Dictionary<string, object>();
			if (!File.Exists(file)) return;
			using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file)))
			{
				foreach (JsonProperty p in doc.RootElement.EnumerateObject())
				{
					JsonElement pair = p.Value;
					string kind = pair[0].GetString();
					if (kind == "int") values[p.Name] = pair[1].GetInt32();
					else values[p.Name] = pair[1].GetString();
				}
			}
		}

		public static void Save()
		{
			if (file == null) return;
			var data = new Dictionary<string, object[]>();
			foreach (KeyValuePair<string, object> e in values)
				data[e.Key] = new object[] { e.Value is int ? "int" : "string", e.Value };
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllText(file, JsonSerializer.Serialize(data));
		}

		/// <summary>
		/// Every SetInt and SetString rewrites the whole file at once, while Unity keeps changes in
		/// memory until Save or the application quits.
		/// </summary>
		static void Set(string key, object value) { values[key] = value; Save(); }

		public static void SetInt(string key, int value) { Set(key, value); }
		public static void SetString(string key, string value) { Set(key, value); }

		public static int GetInt(string key, int defaultValue) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key, string defaultValue) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteAll() { values.Clear(); Save(); }
	}
}
