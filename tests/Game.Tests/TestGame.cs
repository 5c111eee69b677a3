// What the test classes share: the shipped data, a fresh run of the game on it as the loading
// chain leaves it, the Menu scene and the ways a player reaches its buttons and rows.
global using System;
global using System.IO;
global using System.Linq;
global using Boo.Lang;
global using UnityEngine;
global using UnityEngine.StandIn;
global using Xunit;
global using static TestGame;

// The engine stand-in and the game keep their state in statics: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestGame
{
	// The GameServer project copies its data folder next to the test build.
	public static readonly string DataFolder = Path.Combine(AppContext.BaseDirectory, "data");

	// A data file parsed as ServerConnection parses what the server sends.
	public static Hash Json(string file)
	{
		return (Hash)Utils.UtilsModule.Deserialize(File.ReadAllText(Path.Combine(DataFolder, file)));
	}

	// A new run over the prefs folder (a fresh one unless given) with the master data and the English
	// texts loaded, the player loaded and the scenes registered; gives the folder back.
	public static string Run(string folder = null)
	{
		folder = folder ?? Directory.CreateTempSubdirectory("game").FullName;
		Engine.Reset(folder);
		GoogleIAB.testReset();
		TapjoyPlugin.testReset();
		Engine.Seed(3);
		EncryptedPlayerPrefs.keys = new[] { "k1", "k2", "k3" };
		GameEnv.master = Json("master.json");
		GameEnv.texts = Json("texts/en.json");
		Player.isPausing = false;
		PuzzleEvent.Clear();
		Player.Load();
		Scenes.Register();
		return folder;
	}

	// The player at the stage with the gods in their slots, in the Menu scene after its first frames.
	public static void Menu(int stage, params string[] gods)
	{
		Player.ResetStage(stage);
		for (int i = 0; i < gods.Length; i++) Player.PlaceUnit(i, gods[i]);
		PuzzleEvent.Clear();
		Engine.LoadScene("Menu");
		Engine.Frames(30);
	}

	// The queued events of that name, taken out of the queue; the others stay.
	public static System.Collections.Generic.List<Hash> Events(string name)
	{
		var found = PuzzleEvent.queue.Cast<Hash>().Where(h => (string)h["name"] == name).ToList();
		foreach (Hash h in found) PuzzleEvent.queue.Remove(h);
		return found;
	}

	public static void Click(string name) { UICamera.Click(GameObject.Find(name)); }

	// A click on the overlay's row with that label, then the frames.
	public static void ClickRow(Component overlay, string label, int frames = 0)
	{
		UICamera.Click(overlay.GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == label).gameObject);
		Engine.Frames(frames);
	}

	// The god's detail, opened from the god list.
	public static void OpenGod(string label)
	{
		Click("Gods");
		Engine.Frames(60);
		ClickRow(Layer<UnitListOverlay>(), label, 60);
	}

	// A tap on the god's picture in the row, which opens its menu.
	public static void ClickGod(int slot)
	{
		UICamera.Click(Cell(slot).transform.Find("UnitImage").gameObject);
		Engine.Frames(30);
	}

	// A box on the board gave the god.
	public static void GotGod(string name)
	{
		PuzzleEvent.Push(new Hash { { "name", "BoxOpened" }, { "position", Vector3.zero }, { "result", new Hash { { "item", "unit" }, { "name", name } } } });
		Engine.Frames(60);
	}

	// The board deals the monster its hp: it shatters and the congratulations come.
	public static PuzzleCongratulationsOverlay ClearStage()
	{
		Controller().attack_monster(new List(), 0, Player.monster.hp, new Vector3(320, 900, 0));
		Assert.True(Engine.FramesUntil(() => GameObject.Find("BrokenMonsterPiece(Clone)") != null, 300));
		Assert.True(Engine.FramesUntil(() => Puzzle<PuzzleCongratulationsOverlay>() != null, 300));
		Engine.Frames(90);
		return Puzzle<PuzzleCongratulationsOverlay>();
	}

	public static Vector3 ScreenOf(int x, int y) { return GameObject.Find("PieceCamera").camera.WorldToScreenPoint(Piece.Find(x, y).transform.position); }

	// A finger on the board's piece at (x, y) for the given frames, then released.
	public static void Hold(int x, int y, int frames)
	{
		Vector3 p = ScreenOf(x, y);
		Engine.Touch(p.x, p.y);
		Engine.Frames(frames);
		Engine.Release(p.x, p.y);
		Engine.Frame();
	}

	public static CollectPieceController Controller() { return GameObject.Find("PuzzleController").GetComponent<CollectPieceController>(); }

	// The top overlay of that type on the menu's layer, and the one on the puzzle's.
	public static T Layer<T>() where T : Component { return GameObject.Find("OverlayLayer").GetComponentsInChildren<T>().LastOrDefault(); }

	public static T Puzzle<T>() where T : Component { return GameObject.Find("PuzzleOverlayLayer").GetComponentInChildren<T>(); }

	public static UnitCell Cell(int slot) { return GameObject.Find("UnitLayer").GetComponent<UnitLayer>().cellAt(slot); }

	public static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	public static string Text(Component c, string child) { return c.transform.Find(child).GetComponent<UILabel>().text; }

	public static string[] Texts(Component c) { return c.GetComponentsInChildren<UILabel>().Select(l => l.text).ToArray(); }

	// What the action writes to standard output.
	public static string Logged(Action action)
	{
		var log = new StringWriter();
		TextWriter console = Console.Out;
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(console); }
		return log.ToString();
	}
}
