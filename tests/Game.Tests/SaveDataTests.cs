/*
 * Checks the prefs a run writes. Values and the login survive into the next run over the same
 * folder, a value edited by hand in the stored JSON reads back as unset, and JSON deserializes
 * into Boo Hash and List objects at every depth.
 */
using System.Text.Json.Nodes;

public class SaveDataTests : IDisposable
{
	/// <summary>
	/// Each test instance gets its own folder, which Dispose deletes.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "savedata-tests-" + Guid.NewGuid().ToString("N"));

	// A run of the game over the prefs folder: a fresh engine, then the first scene's App sets the keys.
	void start_run()
	{
		Engine.Reset(folder);
		new GameObject("App").AddComponent<App>();
	}

	public void Dispose()
	{
		if (Directory.Exists(folder))
			Directory.Delete(folder, true);
	}

	[Fact]
	public void SavesWrittenInOneRunAreReadInTheNext()
	{
		start_run();
		var player = new Hash();
		player["stage"] = 3;
		player["units"] = new List(new object[] { "zeus", 1.5f }, true);
		SaveData.playerData = player;
		SaveData.version = 2;
		// Reading userLogin creates a login on first use, and the next run must return the same
		// one.
		string login = SaveData.userLogin;
		SaveData.tapPoints = 42;
		SaveData.lastAdpointFetchTime = 1700000000123L;
		SaveData.server_name_index = 1;

		start_run();
		Hash loaded = SaveData.playerData;
		// Numbers come back widened: ints as long, floats as double.
		Assert.Equal(3L, loaded["stage"]);
		Assert.Equal(new object[] { "zeus", 1.5 }, ((List)loaded["units"]).ToArray());
		Assert.Equal(2, SaveData.version);
		Assert.StartsWith("login-", login);
		Assert.Equal(login, SaveData.userLogin);
		Assert.Equal(42L, SaveData.tapPoints);
		Assert.Equal(1700000000123L, SaveData.lastAdpointFetchTime);
		Assert.Equal(1, SaveData.server_name_index);
	}

	[Fact]
	public void AValueEditedOutsideTheGameReadsAsUnset()
	{
		start_run();
		SaveData.tapPoints = 42;
		SaveData.version = 2;
		SaveData.server_name_index = 1;
		string login = SaveData.userLogin;

		string file = Path.Combine(folder, "PlayerPrefs.json");
		JsonNode prefs = JsonNode.Parse(File.ReadAllText(file));
		// Each pref is stored as an array holding the value at index 1. Changing it outside the
		// game makes it read as unset, 0 here, while the untouched server_name_index survives.
		prefs["tapPoints"][1] = "4200";
		prefs["version"][1] = 9;
		prefs["user_login"][1] = "login-1";
		File.WriteAllText(file, prefs.ToJsonString());

		start_run();
		Assert.Equal(0L, SaveData.tapPoints);
		Assert.Equal(0, SaveData.version);
		Assert.Equal(1, SaveData.server_name_index);
		string fresh = SaveData.userLogin;
		// A tampered login is replaced by a new one, which then stays the same on later reads.
		Assert.NotEqual("login-1", fresh);
		Assert.Equal(fresh, SaveData.userLogin);
	}

	[Fact]
	public void DeserializeGivesBooHashesAndListsAllTheWayDown()
	{
		object o = Utils.UtilsModule.Deserialize("{\"a\":[{\"b\":[1,2.5,\"x\",true,null]},[[]]],\"n\":7}");
		var top = Assert.IsType<Hash>(o);
		var a = Assert.IsType<List>(top["a"]);
		var b = Assert.IsType<List>(Assert.IsType<Hash>(a[0])["b"]);
		Assert.Equal(new object[] { 1L, 2.5, "x", true, null }, b.ToArray());
		Assert.IsType<List>(Assert.IsType<List>(a[1])[0]);
		Assert.Equal(7L, top["n"]);
	}
}
