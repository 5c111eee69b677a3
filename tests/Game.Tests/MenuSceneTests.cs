using System;
using System.IO;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The Menu scene as the start builds it, on the shipped master data: the header, the row of gods,
// their detail and skill menu, the stage clear, the rewards and the high score.
public class MenuSceneTests
{
	static string Data(string file)
	{
		string dir = AppContext.BaseDirectory;
		while (!File.Exists(Path.Combine(dir, "stubs/GameServer/data/master.json")))
			dir = Path.GetDirectoryName(dir);
		return File.ReadAllText(Path.Combine(dir, "stubs/GameServer/data", file));
	}

	// A player at the stage with the gods in their slots, in the Menu scene after its first frames.
	static void Menu(int stage, params string[] gods)
	{
		Engine.Reset(Directory.CreateTempSubdirectory("menu").FullName);
		Engine.Seed(3);
		EncryptedPlayerPrefs.keys = new[] { "k1", "k2", "k3" };
		GameEnv.master = (Hash)Utils.UtilsModule.Deserialize(Data("master.json"));
		GameEnv.texts = (Hash)Utils.UtilsModule.Deserialize(Data("texts/en.json"));
		Player.isPausing = false;
		Player.Load();
		Player.ResetStage(stage);
		for (int i = 0; i < gods.Length; i++) Player.PlaceUnit(i, gods[i]);
		PuzzleEvent.Clear();
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.LoadScene("Menu");
		Engine.Frames(30);
	}

	static string Text(string path) { return GameObject.Find(path).GetComponent<UILabel>().text; }

	static CollectPieceController Board() { return GameObject.Find("PuzzleController").GetComponent<CollectPieceController>(); }

	static UnitCell Cell(int i) { return GameObject.Find("UnitLayer").GetComponent<UnitLayer>().cellAt(i); }

	static T Overlay<T>() where T : Component { return GameObject.Find("PuzzleOverlayLayer").GetComponentInChildren<T>(); }

	static void Click(string name) { UICamera.Click(GameObject.Find(name)); }

	static void ClickRow(Component overlay, string label)
	{
		UICamera.Click(overlay.GetComponentsInChildren<OverlayLabeledCell>().First(c => c.labelText == label).gameObject);
	}

	[Fact]
	public void HeaderShowsTheMonsterItsDamageItsHealAndTheNextOne()
	{
		Menu(3, "zeus");
		Assert.Equal("HP 2,000", Text("HP"));
		Board().attack_monster(new List(), 0, 500, new Vector3(320, 900, 0));
		Engine.Frames(120);
		Assert.Equal("HP 1,500", Text("HP"));
		Player.monster.hp += 100;
		PuzzleEvent.Push(new Hash { { "name", "MonsterHeal" }, { "hp", Player.monster.hp } });
		Engine.Frames(60);
		Assert.Equal("HP 1,600", Text("HP"));
		Player.ResetStage(4);
		Engine.Frames(60);
		Assert.Equal("HP 3,500", Text("HP"));
		Assert.Equal("Stage 4", Text("Stage"));
		Assert.Empty(Engine.Errors);
	}
}
