// The Puzzle scene (debug): the objects it holds, with the field values the editor gave them.
// It plays on the master data that the loading screen or the Lobby loaded before it.
using UnityEngine;

public static class PuzzleScene
{
	public static void Build()
	{
		SceneParts.BoardCameras();
		new GameObject("Puzzle").AddComponent<Puzzle>();
	}
}
