// The Lobby scene (debug): the objects it holds, with the field values the editor gave them.
// As a first scene it holds App too, which sets the save keys before the Lobby loads the player.
using UnityEngine;

public static class LobbyScene
{
	public static void Build()
	{
		new GameObject("App").AddComponent<App>();

		SceneParts.MainCamera();

		new GameObject("Lobby").AddComponent<Lobby>();
	}
}
