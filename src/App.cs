/// <summary>
/// Sets app-wide settings when its object wakes. It turns off vsync so that the target frame rate
/// from SetFrameRate governs pacing, and installs the key list used by EncryptedPlayerPrefs. It
/// then initialises player platform status, deactivates one named scene object in debug builds, and
/// creates and destroys a single text object.
/// </summary>
[System.Serializable]
public class App : BaconMonoBehaviour {
	[System.NonSerialized]
	protected static string frame_rate_mode;

	public static string clientVersion {
		get {
			return "1.2.1";
		}
	}

	public static string buildVersion {
		get {
			return clientVersion + "-" + "__BUILD_TIME__";
		}
	}

	public static string frameRateMode {
		get {
			return frame_rate_mode;
		}
	}

	/// <summary>
	/// "slow" maps to 10 fps and "middle" to 30; any other string, including the one Awake passes,
	/// gives 60. The raw mode string is stored for frameRateMode whatever its value.
	/// </summary>
	public static void SetFrameRate(string mode) {
		Utils.UtilsModule.puts("SetFrameRate => " + mode);
		frame_rate_mode = mode;
		if (mode == "slow") {
			UnityEngine.Application.targetFrameRate = 10;
		} else if (mode == "middle") {
			UnityEngine.Application.targetFrameRate = 30;
		} else {
			UnityEngine.Application.targetFrameRate = 60;
		}
	}

	public void Awake() {
		UnityEngine.QualitySettings.vSyncCount = 0;
		SetFrameRate("defalut");
		EncryptedPlayerPrefs.keys = new string[] {"PLACEHOLDER_KEY_1", "PLACEHOLDER_KEY_2", "PLACEHOLDER_KEY_3", "PLACEHOLDER_KEY_4", "PLACEHOLDER_KEY_5"};
		Player.InitPlatformStatus();
		if (UnityEngine.Debug.isDebugBuild) {
			UnityEngine.GameObject fiveRocks = UnityEngine.GameObject.Find("FiveRocks");
			if (fiveRocks != null) {
				fiveRocks.SetActive(false);
			}
		}
		BaconText text = BaconText.Create("first draw");
		text.SetPosition(0, -100, 0);
		UnityEngine.Object.Destroy(text.gameObject);
	}
}
