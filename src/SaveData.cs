/// <summary>
/// Exposes saved player state as typed static properties over EncryptedPlayerPrefs. playerData
/// round-trips a Hash through JSON stored under "player_json" and returns a new empty Hash when
/// nothing is stored. Long values are saved as strings and read back as 0 when absent. userLogin
/// creates and saves a random login the first time it is read.
/// </summary>
[System.Serializable]
public class SaveData {
	public static Boo.Lang.Hash playerData {
		get {
			// Each read deserializes again, so changes to the returned Hash persist only after it
			// is assigned back to playerData.
			if (string.IsNullOrEmpty(player_json)) {
				return new Boo.Lang.Hash();
			} else {
				return (Boo.Lang.Hash) Boo.Lang.Runtime.RuntimeServices.Coerce(Utils.UtilsModule.Deserialize(player_json), typeof(Boo.Lang.Hash));
			}
		}
		set {
			player_json = Utils.UtilsModule.Serialize(value);
		}
	}

	public static string player_json {
		get {
			return EncryptedPlayerPrefs.GetString("player_json");
		}
		set {
			EncryptedPlayerPrefs.SetString("player_json", value);
		}
	}

	public static int version {
		get {
			return EncryptedPlayerPrefs.GetInt("version");
		}
		set {
			EncryptedPlayerPrefs.SetInt("version", value);
		}
	}

	public static string userLogin {
		get {
			string login = EncryptedPlayerPrefs.GetString("user_login");
			if (string.IsNullOrEmpty(login)) {
				login = create_user_login();
				EncryptedPlayerPrefs.SetString("user_login", login);
			}
			return login;
		}
	}

	public static long tapPoints {
		get {
			string s = EncryptedPlayerPrefs.GetString("tapPoints");
			if (string.IsNullOrEmpty(s)) {
				return 0;
			}
			return long.Parse(s);
		}
		set {
			EncryptedPlayerPrefs.SetString("tapPoints", value.ToString());
		}
	}

	public static long lastAdpointFetchTime {
		get {
			string s = EncryptedPlayerPrefs.GetString("lastAdpointFetchTime");
			if (string.IsNullOrEmpty(s)) {
				return 0;
			}
			return long.Parse(s);
		}
		set {
			EncryptedPlayerPrefs.SetString("lastAdpointFetchTime", value.ToString());
		}
	}

	public static string create_user_login() {
		// rand's bound is exclusive, so the key ranges from 0 to 999999998, giving logins such as
		// "login-42".
		int user_key = Utils.UtilsModule.rand(999999999);
		return "login-" + user_key;
	}

	public static string login {
		get {
			return "dummy-login";
		}
	}

	public static int server_name_index {
		get {
			return EncryptedPlayerPrefs.GetInt("server_name_index");
		}
		set {
			EncryptedPlayerPrefs.SetInt("server_name_index", value);
		}
	}
}
