// The Menu scene: the objects it holds, with the field values the editor gave them.
// The UI sits under "UI Root" in a 640x1136 space centred on the screen: the header above the
// board, the board's camera viewport in the middle (Menu.Start creates the board), the row of gods,
// the lightning stock and the buttons below it, and the layers that effects and overlays go to.
using UnityEngine;

public static class MenuScene
{
	public static void Build()
	{
		SceneParts.Prefabs();
		SceneParts.BoardCameras();

		GameObject root = new GameObject("UI Root");
		root.AddComponent<UIRoot>();
		GameObject ui_camera = Child(root, "Camera", 0, 0);
		ui_camera.AddComponent<Camera>().depth = 2;
		ui_camera.AddComponent<UICamera>();

		// The monster's header, with the high score under the monster's name.
		GameObject header = Child(root, "Header", 0, 0);
		Child(header, "MonsterImage", 139, 404).AddComponent<UITexture>();
		Child(header, "Stage", -150, 510).AddComponent<UILabel>();
		Child(header, "MonsterName", -150, 470).AddComponent<UILabel>();
		Child(header, "HP", -150, 430).AddComponent<UILabel>();
		GameObject high_score_title = Child(header, "HighScoreTitle", -150, 390);
		high_score_title.AddComponent<UILabel>();
		high_score_title.AddComponent<HighScoreTitle>();
		GameObject high_score = Child(header, "HighScore", -150, 360);
		high_score.AddComponent<UILabel>();
		high_score.AddComponent<ValueInterpolator>();
		high_score.AddComponent<HighScore>();
		header.AddComponent<Header>();

		// The UP button and the meter of the time left before the board pushes up by itself.
		GameObject meter = Child(root, "BottomUpMeter", 0, -225);
		meter.AddComponent<UISprite>().spriteName = "bottom_up_meter";
		meter.AddComponent<BottomUpMeter>();
		// Held, the meter shows its hint bubble; the editor's hint text is not known, so it keeps the default.
		meter.AddComponent<BoxCollider>();
		meter.AddComponent<Hint>();
		GameObject bottom_up = Button(root, "BottomUp", 60, -256, "button_up");
		Child(bottom_up, "Label", 0, 0).AddComponent<UILabel>().text = "UP";
		bottom_up.AddComponent<BottomUp>();

		// Menu holds the lightning stock (free marks 24 apart from x -294) and the row of gods.
		GameObject menu = Child(root, "Menu", 0, 0);
		GameObject lightning = Button(menu, "Lightning", -294, -545, "lightning_stock");
		for (int i = 0; i < 5; i++) {
			Child(lightning, "L_" + i, 24 * i, 0).AddComponent<UISprite>().spriteName = "mark_lightning_base";
		}
		Child(lightning, "Count", 150, 0).AddComponent<UILabel>();
		lightning.AddComponent<Lightning>();
		GameObject unit_layer = Child(menu, "UnitLayer", 0, -400);
		unit_layer.AddComponent<UnitLayer>().cellPrefab = SceneParts.Prefab("UnitCell");
		menu.AddComponent<Menu>();

		Button(root, "Pause", -270, 530, "button_pause").AddComponent<Pause>();
		Button(root, "Gods", -40, -545, "button_gods").AddComponent<Gods>();
		Button(root, "Achievements", 40, -545, "button_achievements").AddComponent<Achievements>();
		Button(root, "Extra", 120, -545, "button_extra").AddComponent<Extra>();
		Button(root, "Ranking", 270, 530, "button_ranking").AddComponent<Ranking>();

		Child(root, "PuzzleEffectLayer", 0, 0).AddComponent<PuzzleEffectLayer>();
		Child(root, "HintLayer", 0, 0).AddComponent<HintLayer>();
		PuzzleOverlayLayer puzzle_overlays = Child(root, "PuzzleOverlayLayer", 0, 0).AddComponent<PuzzleOverlayLayer>();
		puzzle_overlays.backgroundPrefab = SceneParts.Prefab("PuzzleOverlayBackground");
		SceneParts.OverlayLayer(Child(root, "OverlayLayer", 0, 0));
		Child(root, "ShareAgent", 0, 0).AddComponent<ShareAgent>();
	}

	static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	// A tappable sprite: the collider takes the touch, the ColorButton brightens while pressed.
	static GameObject Button(GameObject parent, string name, float x, float y, string sprite)
	{
		GameObject go = Child(parent, name, x, y);
		go.AddComponent<UISprite>().spriteName = sprite;
		go.AddComponent<BoxCollider>();
		go.AddComponent<ColorButton>();
		return go;
	}
}
