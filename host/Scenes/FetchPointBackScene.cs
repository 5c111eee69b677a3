// The FetchPointBack scene: the objects it holds, with the field values the editor gave them.
// It only collects the offer wall's points and goes back to Menu; the TapjoyUtil it asks is the
// one that came from AutoLogin and lives on.
using UnityEngine;

public static class FetchPointBackScene
{
	public static void Build()
	{
		SceneParts.MainCamera();

		new GameObject("FetchPointBack").AddComponent<FetchPointBackMonoBehaviour>();
	}
}
