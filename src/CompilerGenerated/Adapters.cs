/*
 * Wraps a no-argument VoidCallback so it can be passed where a delegate taking an overlay or a
 * bool is expected. The argument is dropped and the callback runs.
 */
namespace CompilerGenerated {
	[System.Serializable]
	internal sealed class OverlayCloseAdapter {
		private VoidCallback Callback;

		public OverlayCloseAdapter(VoidCallback from) {
			Callback = from;
		}

		public void Invoke(global::OverlayBase overlay) {
			Callback();
		}

		/// <summary>
		/// Each Adapt call makes a fresh adapter that holds from and is bound to its Invoke.
		/// </summary>
		public static OverlayCloseHandler Adapt(VoidCallback from) {
			return new OverlayCloseHandler(new OverlayCloseAdapter(from).Invoke);
		}
	}

	[System.Serializable]
	internal sealed class BoolActionAdapter {
		private VoidCallback Callback;

		public BoolActionAdapter(VoidCallback from) {
			Callback = from;
		}

		public void Invoke(bool value) {
			Callback();
		}

		public static System.Action<bool> Adapt(VoidCallback from) {
			return new System.Action<bool>(new BoolActionAdapter(from).Invoke);
		}
	}
}
