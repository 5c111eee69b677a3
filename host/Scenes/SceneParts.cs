// What more than one scene holds: the prefabs their objects are made from, the cameras and the
// overlay layer, with the field values the editor gave them.
using UnityEngine;

public static class SceneParts
{
	// The components the editor put on the prefabs; the rest of each prefab is a placeholder.
	// Engine.Reset clears the assets, so each scene that makes objects from them calls this first.
	public static void Prefabs()
	{
		// The rows of the overlays and the gods' portraits are buttons that brighten when pressed;
		// asked for on a placeholder prefab, a component is made there.
		foreach (string cell in new[] { "OverlayButtonCell", "OverlaySwitchCell", "OverlayLightningCell", "UnitListCell", "LightningStoreCell", "StageSelectBossCell", "StageSelectNormalCell" })
			Prefab(cell).GetComponent<ColorButton>();
		foreach (string side in new[] { "ON", "OFF" })
			Prefab("OverlaySwitchCell").transform.Find(side).gameObject.GetComponent<UILabel>().text = side;
		Prefab("UnitCell").transform.Find("UnitImage").gameObject.GetComponent<ColorButton>();
		// The stage clear's panel: the row of gods and the high score counting up.
		Transform panel = Prefab("PuzzleCongratulationsOverlay").transform.Find("Panel");
		panel.Find("SimpleUnitLayer").gameObject.GetComponent<SimpleUnitLayer>().cellPrefab = Prefab("SimpleUnitCell");
		panel.Find("HighScore").gameObject.GetComponent<ValueInterpolator>();
		panel.Find("HighScore").gameObject.GetComponent<HighScore>();
		// The effects go once played: the broken tile's smoke fades out, the sprite animations play
		// once; the Cancel button of the menus sets its caption.
		Prefab("BrokenSmoke").GetComponent<BrokenSmoke>();
		foreach (string effect in new[] { "Explosion", "Smoke", "Melt", "Thaw", "Heal", "WindFire" }) {
			Prefab(effect).GetComponent<OneShot>();
			Prefab(effect).GetComponent<UISpriteAnimation>().loop = false;
		}
		// Melt and thaw restart their animation after up to 0.57 s unseen, so the first play lasts longer.
		foreach (string effect in new[] { "Melt", "Thaw" })
			Prefab(effect).GetComponent<UISpriteAnimation>().frameCount = 20;
		Prefab("UseSkillCancel").GetComponent<UseSkillCancel>();
	}

	public static GameObject Prefab(string name)
	{
		return (GameObject)Resources.Load("menu/prefab/" + name);
	}

	public static Camera MainCamera()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		return camera.AddComponent<Camera>();
	}

	// Both cameras look at the Bacon layout's centre, 80 pixels a unit; PuzzleController fits the
	// piece camera's rect and size to the board.
	public static void BoardCameras()
	{
		Camera main = MainCamera();
		main.transform.position = new Vector3(0, 0, -10);
		main.orthographicSize = 7.1f;
		main.cullingMask = ~(1 << LayerMask.NameToLayer("Piece"));
		main.gameObject.AddComponent<SetCameraRect>();

		GameObject piece_camera = new GameObject("PieceCamera");
		piece_camera.transform.position = new Vector3(0, 0, -10);
		Camera pieces = piece_camera.AddComponent<Camera>();
		pieces.orthographicSize = 7.092f;
		pieces.depth = 1;
		pieces.cullingMask = 1 << LayerMask.NameToLayer("Piece");
		piece_camera.AddComponent<SetCameraRect>();
	}

	public static void OverlayLayer(GameObject layer)
	{
		OverlayLayer overlays = layer.AddComponent<OverlayLayer>();
		overlays.overlayPrefab = Prefab("Overlay");
		overlays.backgroundPrefab = Prefab("OverlayBackground");
	}
}
