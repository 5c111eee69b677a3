// The Puzzle scene (debug): the objects it holds, with the field values the editor gave them.
// It plays on the master data that the loading screen or the Lobby loaded before it.
using UnityEngine;

public static class PuzzleScene
{
	public static void Build()
	{
		// Both cameras look at the Bacon layout's centre, 80 pixels a unit; PuzzleController fits
		// the piece camera's rect and size to the board.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0, 0, -10);
		Camera main = camera.AddComponent<Camera>();
		main.orthographicSize = 7.1f;
		main.cullingMask = ~(1 << LayerMask.NameToLayer("Piece"));
		camera.AddComponent<SetCameraRect>();

		GameObject piece_camera = new GameObject("PieceCamera");
		piece_camera.transform.position = new Vector3(0, 0, -10);
		Camera pieces = piece_camera.AddComponent<Camera>();
		pieces.orthographicSize = 7.092f;
		pieces.depth = 1;
		pieces.cullingMask = 1 << LayerMask.NameToLayer("Piece");
		piece_camera.AddComponent<SetCameraRect>();

		new GameObject("Puzzle").AddComponent<Puzzle>();
	}
}
