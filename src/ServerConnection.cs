using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using CompilerGenerated;

/// <summary>
/// Client of the game server. Requests run as coroutines on a ConnectionHelper that survives scene
/// loads; the address comes from the GAME_SERVER_URL setting.
/// </summary>
[System.Serializable]
public class ServerConnection {
	public enum StatusCode {
		Ok,
		WwwError,
		JsonError
	}

	[System.NonSerialized]
	public static List servers = new List(new object[] {"local"});

	[System.NonSerialized]
	public static string server_name = (string)servers[0];

	[System.NonSerialized]
	public static string url_root = (Environment.GetEnvironmentVariable("GAME_SERVER_URL") ?? "http://127.0.0.1:8730").TrimEnd('/') + "/";

	[System.NonSerialized]
	protected static ServerConnection _instance;

	protected ConnectionHelper helper;

	public static ServerConnection instance {
		get {
			// The helper object goes when the engine is torn down; a new one is made on the next call.
			if (_instance == null || _instance.helper == null) {
				_instance = new ServerConnection();
			}
			return _instance;
		}
	}

	public ServerConnection() {
		GameObject go = new GameObject("ConnectionHelper");
		UnityEngine.Object.DontDestroyOnLoad(go);
		helper = go.AddComponent<ConnectionHelper>();
	}

	public void GetMaster(StatusCodeHandler callback) {
		request("master", null, callback, delegate (Hash data) {
			GameEnv.server_status = (string)data["server_status"];
			GameEnv.master = (Hash)data["master"];
		});
	}

	public void GetMasterTexts(string lang, StatusCodeHandler callback) {
		request("texts/" + lang, null, callback, delegate (Hash data) {
			GameEnv.texts = data;
		});
	}

	public void SendPlayLog(string action) {
		Hash log = new Hash { {"login", SaveData.userLogin}, {"action", action}, {"api_version", ApiVersion.version} };
		request("play_log", Utils.UtilsModule.Serialize(log), null, null);
	}

	protected void request(string path, string body, StatusCodeHandler callback, Action<Hash> on_data) {
		helper.StartCoroutine(do_request, new Hash { {"path", path}, {"body", body}, {"callback", callback}, {"on_data", on_data} });
	}

	/// <summary>
	/// A failed connection, an error answer or a maintenance lock is a WwwError; an answer that is not
	/// a JSON object is a JsonError and leaves GameEnv untouched.
	/// </summary>
	protected IEnumerator do_request(Hash param) {
		string url = url_root + (string)param["path"];
		string body = (string)param["body"];
		WWW www = body == null ? new WWW(url) : new WWW(url, System.Text.Encoding.UTF8.GetBytes(body));
		yield return www;

		StatusCode status = StatusCode.Ok;
		if (!string.IsNullOrEmpty(www.error)) {
			Utils.UtilsModule.puts(url + ": " + www.error);
			status = StatusCode.WwwError;
		} else {
			Hash data = Utils.UtilsModule.Deserialize(www.text) as Hash;
			if (data == null) {
				status = StatusCode.JsonError;
			} else if (param["on_data"] != null) {
				((Action<Hash>)param["on_data"])(data);
			}
			// The server's maintenance lock stops the game as a failed connection does.
			if (GameEnv.isMaintenanceLock) {
				status = StatusCode.WwwError;
			}
		}
		if (param["callback"] != null) {
			((StatusCodeHandler)param["callback"])(status);
		}
	}
}
