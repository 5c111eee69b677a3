/*
 * Starts a local HTTP server on a free loopback port and steps the AutoLogin scene frame by frame.
 * It checks the label texts shown, the error overlay on failure, and the retry a click on that
 * overlay starts. The constructor resets the statics the chain reads (URL root, master, texts,
 * language, events, engine, billing and offer wall), so each test begins unloaded.
 */
using System.Net;
using System.Net.Sockets;

// The game against the stand-in server (stubs/GameServer, started here on a free port): the loading
// chain of the AutoLogin scene with its fallback and retry, and the Lobby's debug menu.
public class ServerTests : IDisposable
{
	readonly int port;
	HttpListener server;

	public ServerTests()
	{
		// Binding port 0 lets the OS choose a free port, and the listener is stopped so the server
		// can take it.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		ServerConnection.url_root = "http://127.0.0.1:" + port + "/";
		GameEnv.master = null;
		GameEnv.texts = null;
		Player.debugCurrentLanguage = null;
		PuzzleEvent.Clear();
		Engine.Reset(Directory.CreateTempSubdirectory("server").FullName);
		GoogleIAB.testReset();
		TapjoyPlugin.testReset();
		Scenes.Register();
		// The chain ends where the Menu scene is loaded; what Menu does is another area's.
		Engine.RegisterScene("Menu", () => new GameObject("Menu"));
	}

	public void Dispose()
	{
		if (server != null) server.Stop();
		Player.debugCurrentLanguage = null;
	}

	/// <summary>
	/// Serves the shipped data folder unless a test passes its own.
	/// </summary>
	void StartServer(string data = null) { server = GameServerStandIn.Server.Start(port, data ?? DataFolder); }

	// Runs the AutoLogin scene until Menu is loaded (or frames run out); the loading label's texts in order.
	static List<string> LoadingTexts(int frames = 20)
	{
		if (Application.loadedLevelName != "AutoLogin") Engine.LoadScene("AutoLogin");
		UILabel label = GameObject.Find("AutoLogin").transform.Find("Label").GetComponent<UILabel>();
		var shown = new List<string>();
		Engine.FramesUntil(() => {
			// A text is recorded only when it differs from the last one, so each step appears once
			// however many frames it lasts.
			if (label.text != "" && (shown.Count == 0 || shown[shown.Count - 1] != label.text)) shown.Add(label.text);
			return Application.loadedLevelName == "Menu";
		}, frames);
		return shown;
	}

	[Fact]
	public void LoadingChainLoadsTextsMasterAndPlayerThenOpensMenu()
	{
		StartServer();
		Assert.Equal(new[] { "Loading Texts...", "Loading Master Data...", "Welcome" }, LoadingTexts());
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal("open", GameEnv.server_status);
		Assert.NotEmpty(GameEnv.masterStages);
		// The player was loaded afresh: it meets the first monster.
		Assert.Equal("MonsterNew", PuzzleEvent.Shift()["name"]);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void LanguageWithoutTextsFallsBackToEnglish()
	{
		StartServer();
		// A language with no texts file makes the chain load English instead, matched here by
		// entry count.
		Player.debugCurrentLanguage = "xxx";
		LoadingTexts();
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Json("texts/en.json").Count, GameEnv.texts.Count);
	}

	[Fact]
	public void TextsThatAreNotJsonAreAnErrorNotAFallback()
	{
		string data = Directory.CreateTempSubdirectory("serverdata").FullName;
		Directory.CreateDirectory(Path.Combine(data, "texts"));
		File.Copy(Path.Combine(DataFolder, "master.json"), Path.Combine(data, "master.json"));
		// An HTML body counts as a JsonError: the chain stops with the message and leaves texts
		// unset instead of falling back to English.
		File.WriteAllText(Path.Combine(data, "texts", "ja.json"), "<html>");
		StartServer(data);
		Player.debugCurrentLanguage = "ja";
		LoadingTexts(5);
		var message = (MessageOverlay)UnityEngine.Object.FindObjectOfType(typeof(MessageOverlay));
		Assert.Equal("Connection failed. (JsonError)", message.message);
		Assert.Null(GameEnv.texts);
	}

	[Fact]
	public void WithoutServerTheErrorIsShownAndTheStepRetriedWhenClosed()
	{
		// With no server, the first step fails with WwwError and the chain stops there.
		Assert.Equal(new[] { "Loading Texts..." }, LoadingTexts(5));
		var message = (MessageOverlay)UnityEngine.Object.FindObjectOfType(typeof(MessageOverlay));
		Assert.Equal("Connection failed. (WwwError)", message.message);

		StartServer();
		// A server that comes up later is not picked up on its own; the scene waits until the
		// message is closed.
		Engine.Frames(5);
		Assert.Equal("AutoLogin", Application.loadedLevelName);
		Assert.Null(GameEnv.texts);

		UICamera.Click(message.GetComponentInChildren<OverlayButtonCell>().gameObject);
		// Closing the message retries the failed step, and the chain then runs on to Menu.
		Assert.Equal(new[] { "Loading Texts...", "Loading Master Data...", "Welcome" }, LoadingTexts(40));
		Assert.Equal("Menu", Application.loadedLevelName);
		Assert.Equal(Json("texts/en.json").Count, GameEnv.texts.Count);
	}

	[Fact]
	public void MaintenanceLockStopsTheLoadUntilLiftedAndRetried()
	{
		string data = Directory.CreateTempSubdirectory("serverdata").FullName;
		File.Copy(Path.Combine(DataFolder, "master.json"), Path.Combine(data, "master.json"));
		Directory.CreateDirectory(Path.Combine(data, "texts"));
		File.Copy(Path.Combine(DataFolder, "texts", "en.json"), Path.Combine(data, "texts", "en.json"));
		// This status file makes the master-data step fail after the texts have loaded.
		File.WriteAllText(Path.Combine(data, "server_status.txt"), "maintenance-lock");
		StartServer(data);
		Assert.Equal(new[] { "Loading Texts...", "Loading Master Data..." }, LoadingTexts());
		var message = (MessageOverlay)UnityEngine.Object.FindObjectOfType(typeof(MessageOverlay));
		Assert.Equal("Connection failed. (WwwError)", message.message);

		File.Delete(Path.Combine(data, "server_status.txt"));
		UICamera.Click(message.GetComponentInChildren<OverlayButtonCell>().gameObject);
		// The retry resumes at the master step, and the texts already loaded are not fetched
		// again.
		Assert.Equal(new[] { "Loading Master Data...", "Welcome" }, LoadingTexts(40));
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void LobbyResetAllDataWipesTheSaveButKeepsTheServerIndex()
	{
		StartServer();
		Engine.LoadScene("Lobby");
		// A debug build shows the debug buttons and makes the player a tester; Add Lightning gives
		// 10.
		UnityEngine.Debug.isDebugBuild = true;
		Assert.True(Engine.FramesUntil(() => GameEnv.texts != null, 20));
		Engine.Frame();
		Assert.Contains("RESET ALL DATA", Engine.GuiButtons);
		Assert.True(Player.isTester);
		Engine.ClickGui("Add Lightning");
		Engine.Frame();
		Assert.Equal(10, Player.lightning);
		SaveData.server_name_index = 2;

		Engine.ClickGui("RESET ALL DATA");
		Engine.Frame();
		Assert.Equal(0, Player.lightning);
		// The Lobby's reset wipes the player but keeps the server index, unlike
		// Player.ResetAllData called alone.
		Assert.Equal(2, SaveData.server_name_index);
		Assert.Empty(Engine.Errors);
	}
}
