// What more than one scene holds: the prefabs their objects are made from, the cameras and the
// overlay layer, with the field values the editor gave them.
using UnityEngine;

public static class SceneParts
{
	// The components the editor put on the prefabs; the rest of each prefab is a placeholder.
	// Engine.Reset clears the assets, so each scene that makes objects from them calls this first.
	public static void Prefabs()
	{
		// The rows of the overlays and the gods' portraits are buttons that brighten when pressed.
		foreach (string cell in new[] { "OverlayButtonCell", "OverlaySwitchCell", "OverlayLightningCell", "UnitListCell", "LightningStoreCell", "StageSelectBossCell", "StageSelectNormalCell" })
			On<ColorButton>(Prefab(cell));
		foreach (string side in new[] { "ON", "OFF" })
			On<UILabel>(Prefab("OverlaySwitchCell").transform.Find(side).gameObject).text = side;
		On<ColorButton>(Prefab("UnitCell").transform.Find("UnitImage").gameObject);
		// The stage clear's panel: the row of gods and the high score counting up.
		Transform panel = Prefab("PuzzleCongratulationsOverlay").transform.Find("Panel");
		On<SimpleUnitLayer>(panel.Find("SimpleUnitLayer").gameObject).cellPrefab = Prefab("SimpleUnitCell");
		On<ValueInterpolator>(panel.Find("HighScore").gameObject);
		On<HighScore>(panel.Find("HighScore").gameObject);
	}

	public static GameObject Prefab(string name)
	{
		return (GameObject)Resources.Load("menu/prefab/" + name);
	}

	// The component on a prefab, added the first time the scene is built.
	static T On<T>(GameObject prefab) where T : Component
	{
		T[] found = prefab.GetComponents<T>();
		return found.Length > 0 ? found[0] : prefab.AddComponent<T>();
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
