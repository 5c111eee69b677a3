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
	}
}
