/*
 * Static helpers for the game: numeric wrappers over UnityEngine.Mathf and Random, logging through
 * Util.UtilModule, and MiniJSON serialization. Deserialize recursively converts MiniJSON
 * dictionaries and lists into Boo Hash and List, so SaveData can cast the root to Boo.Lang.Hash.
 * Scalar values pass through unchanged.
 */
namespace Utils {
	[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute]
	public sealed class UtilsModule {
		private UtilsModule() {
		}

		public static float clamp(float v, float min, float max) {
			return UnityEngine.Mathf.Clamp(v, min, max);
		}

		public static int clamp(int v, int min, int max) {
			return UnityEngine.Mathf.Clamp(v, min, max);
		}

		public static int max(int a, int b) {
			return UnityEngine.Mathf.Max(a, b);
		}

		public static float max(float a, float b) {
			return UnityEngine.Mathf.Max(a, b);
		}

		public static int min(int a, int b) {
			return UnityEngine.Mathf.Min(a, b);
		}

		public static float min(float a, float b) {
			return UnityEngine.Mathf.Min(a, b);
		}

		/// <summary>
		/// The upper bound is exclusive, so rand(3) returns 0, 1 or 2.
		/// </summary>
		public static int rand(int size) {
			return UnityEngine.Random.Range(0, size);
		}

		public static float rand() {
			return UnityEngine.Random.value;
		}

		/// <summary>
		/// Picks an element at a uniformly random index.
		/// </summary>
		public static object sample(Boo.Lang.List a) {
			return a[rand(a.Count)];
		}

		public static void puts(object obj) {
			Util.UtilModule.Log(obj);
		}

		public static void PrintSerialized(object obj) {
			Util.UtilModule.Log(Serialize(obj));
		}

		public static void error(object obj) {
			Util.UtilModule.LogError(Serialize(obj));
		}

		public static string Serialize(object obj) {
			return MiniJSON.Json.Serialize(obj);
		}

		public static object Deserialize(string str) {
			return parse(MiniJSON.Json.Deserialize(str));
		}

		/// <summary>
		/// Dispatches on runtime type. The casts make the compiler pick the IDictionary or IList
		/// overload below, and any other value is returned as is.
		/// </summary>
		private static object parse(object val) {
			object ret = val;
			if (val is System.Collections.IDictionary) {
				ret = parse((System.Collections.IDictionary) val);
			} else if (val is System.Collections.IList) {
				ret = parse((System.Collections.IList) val);
			}
			return ret;
		}

		private static Boo.Lang.List parse(System.Collections.IList val) {
			Boo.Lang.List ret = new Boo.Lang.List();
			foreach (object v in val) {
				if (v is System.Collections.IDictionary) {
					ret.Add(parse((System.Collections.IDictionary) v));
				} else if (v is System.Collections.IList) {
					ret.Add(parse((System.Collections.IList) v));
				} else {
					ret.Add(v);
				}
			}
			return ret;
		}

		/// <summary>
		/// Nested dictionaries and lists are converted at any depth, and other values are stored
		/// unchanged under the string form of their key.
		/// </summary>
		private static Boo.Lang.Hash parse(System.Collections.IDictionary val) {
			Boo.Lang.Hash ret = new Boo.Lang.Hash();
			foreach (object keyObject in val.Keys) {
				string key = (string) Boo.Lang.Runtime.RuntimeServices.Coerce(keyObject, typeof(string));
				if (val[key] is System.Collections.IDictionary) {
					ret[key] = parse((System.Collections.IDictionary) val[key]);
				} else if (val[key] is System.Collections.IList) {
					ret[key] = parse((System.Collections.IList) val[key]);
				} else {
					ret[key] = val[key];
				}
			}
			return ret;
		}
	}
}
