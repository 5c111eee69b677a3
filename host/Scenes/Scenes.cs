// The scenes the game loads by name, each made by its builder.
using UnityEngine.StandIn;

public static class Scenes
{
	public static void Register()
	{
		Engine.RegisterScene("AutoLogin", AutoLoginScene.Build);
		Engine.RegisterScene("Menu", MenuScene.Build);
		Engine.RegisterScene("FetchPointBack", FetchPointBackScene.Build);
		Engine.RegisterScene("Lobby", LobbyScene.Build);
		Engine.RegisterScene("Puzzle", PuzzleScene.Build);
	}
}
