// The AutoLogin scene: the objects it holds, with the field values the editor gave them.
// App comes first so its Awake sets the save keys before anything reads the saved data; the
// overlay layer shows the connection errors of the loading chain.
using UnityEngine;

public static class AutoLoginScene
{
	public static void Build()
	{
		new GameObject("App").AddComponent<App>();
		new GameObject("FiveRocks");
		// InAppPurchase keeps its object across scene loads, and the offer wall's TapjoyUtil with it.
		GameObject purchase = new GameObject("InAppPurchase");
		purchase.AddComponent<InAppPurchase>();
		purchase.AddComponent<TapjoyUtil>();
		GameObject bgm = new GameObject("BgmEffector");
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BgmEffector>();

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();

		// The message's close row is a button that brightens when pressed; the rest is a placeholder.
		GameObject button_cell = (GameObject)Resources.Load("menu/prefab/OverlayButtonCell");
		if (button_cell.GetComponents<ColorButton>().Length == 0) button_cell.AddComponent<ColorButton>();
		OverlayLayer overlays = new GameObject("OverlayLayer").AddComponent<OverlayLayer>();
		overlays.overlayPrefab = (GameObject)Resources.Load("menu/prefab/Overlay");
		overlays.backgroundPrefab = (GameObject)Resources.Load("menu/prefab/OverlayBackground");

		GameObject autoLogin = new GameObject("AutoLogin");
		GameObject label = new GameObject("Label");
		label.transform.parent = autoLogin.transform;
		label.AddComponent<UILabel>();
		autoLogin.AddComponent<AutoLogin>();
	}
}
