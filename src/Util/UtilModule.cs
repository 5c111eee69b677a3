namespace Util {
	[System.Runtime.CompilerServices.CompilerGlobalScopeAttribute]
	public sealed class UtilModule {
		private UtilModule() {
		}

		public static void Log(object obj) {
			UnityEngine.Debug.Log(obj);
		}

		public static void LogError(object obj) {
			UnityEngine.Debug.LogError(obj);
		}

		/// <summary>
		/// A number of a saved or master Hash; 0 when the key is absent.
		/// </summary>
		public static int int_of(Boo.Lang.Hash data, string key) {
			return data.ContainsKey(key) ? Boo.Lang.Runtime.RuntimeServices.UnboxInt32(data[key]) : 0;
		}
	}
}
