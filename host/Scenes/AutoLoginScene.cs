// The AutoLogin scene: the objects it holds, with the field values the editor gave them.
// App comes first so its Awake sets the save keys before anything reads the saved data; the
// overlay layer shows the connection errors of the loading chain.
using UnityEngine;

public static class AutoLoginScene
{
	public static void Build()
	{
		SceneParts.Prefabs();
		new GameObject("App").AddComponent<App>();
		new GameObject("FiveRocks");
		// InAppPurchase keeps its object across scene loads, and the offer wall's TapjoyUtil with it;
		// a later load finds them kept and makes no duplicate, whose TapjoyUtil would become the instance.
		if (GameObject.Find("InAppPurchase") == null) {
			GameObject purchase = new GameObject("InAppPurchase");
			purchase.AddComponent<InAppPurchase>();
			purchase.AddComponent<TapjoyUtil>();
		}
		GameObject bgm = new GameObject("BgmEffector");
		bgm.AddComponent<AudioSource>();
		bgm.AddComponent<BgmEffector>();

		SceneParts.MainCamera();
		SceneParts.OverlayLayer(new GameObject("OverlayLayer"));

		GameObject autoLogin = new GameObject("AutoLogin");
		GameObject label = new GameObject("Label");
		label.transform.parent = autoLogin.transform;
		label.AddComponent<UILabel>();
		autoLogin.AddComponent<AutoLogin>();
	}
}
