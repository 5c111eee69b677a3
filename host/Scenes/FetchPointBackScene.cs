// The FetchPointBack scene: the objects it holds, with the field values the editor gave them.
using UnityEngine;

public static class FetchPointBackScene
{
	public static void Build()
	{
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
	}
}
