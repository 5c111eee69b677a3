using System;
using UnityEngine;
using Boo.Lang;

/// <summary>
/// Base of the menu components: child and widget helpers, the tween helpers over the UI kit's
/// tweeners, overlay presenting and the services the menus reach.
/// </summary>
[Serializable]
public class MenuMonoBehaviour : MonoBehaviour {
	public MenuMonoBehaviour() {
	}

	public virtual void Awake() {
	}

	public virtual void Start() {
	}

	public virtual void Update() {
	}

	public virtual void Initialize() {
	}

	public virtual void OnClick() {
	}

	public virtual void OnPress(bool pressed) {
	}

	/*

	children and widgets

	*/
	public GameObject GetChild(string name) {
		return GetChild(gameObject, name);
	}

	/// <summary>
	/// Null when there is no child of that name, so callers can test optional parts.
	/// </summary>
	public static GameObject GetChild(GameObject parent, string name) {
		var child = parent.transform.Find(name);
		return child == null ? null : child.gameObject;
	}

	public static void SetWidgetActive(GameObject g, bool active) {
		g.SetActive(active);
	}

	/// <summary>
	/// Clears what the scene left under the object.
	/// </summary>
	public void RemoveAllChildren() {
		foreach (Transform child in transform) {
			Destroy(child.gameObject);
		}
	}

	public GameObject add_child(GameObject prefab, Transform parent) {
		var o = (GameObject)Instantiate(prefab);
		o.transform.parent = parent;
		o.transform.localPosition = Vector3.zero;
		o.transform.localScale = Vector3.one;
		return o;
	}

	/// <summary>
	/// T on o, added when o has none: a prefab found under a base type's name may lack it.
	/// </summary>
	public static T component_of<T>(GameObject o) where T : Component {
		var c = o.GetComponent<T>();
		if (c == null) {
			c = o.AddComponent<T>();
		}
		return c;
	}

	public static Button AsButton(GameObject g) {
		return g.GetComponent<Button>();
	}

	/// <summary>
	/// Moves every widget under g, g's own included, by delta in the drawing order.
	/// </summary>
	public static void AdjustDepth(GameObject g, int delta) {
		foreach (UIWidget w in g.GetComponentsInChildren<UIWidget>(true)) {
			w.depth += delta;
		}
	}

	/*

	resources

	*/
	public static UnityEngine.Object LoadResource(string path) {
		return Resources.Load(path);
	}

	/// <summary>
	/// The prefab named after the type, or else after the nearest base type that has one, so a
	/// subclass can reuse its parent's prefab.
	/// </summary>
	public static GameObject prefab_for(System.Type type, string kind) {
		GameObject proto = null;
		for (var t = type; proto == null; t = t.BaseType) {
			if (t == null) {
				throw new System.Exception("Prefab for " + kind + " '" + type.Name + "' not found");
			}
			proto = Resources.Load("menu/prefab/" + t.Name) as GameObject;
		}
		return proto;
	}

	public static Texture LoadCharacterTexture(string name) {
		return LoadResource("menu/texture/character/" + name) as Texture;
	}

	/*

	colours and random

	*/
	public static Color RGB(uint rgb) {
		return RGBA(rgb, 1.0f);
	}

	public static Color RGBA(uint rgb, float a) {
		return new Color(((rgb >> 16) & 0xFF) / 255.0f, ((rgb >> 8) & 0xFF) / 255.0f, (rgb & 0xFF) / 255.0f, a);
	}

	/// <summary>
	/// Adds amount/255 to each colour channel; the alpha is kept.
	/// </summary>
	public static Color Brightness(Color c, int amount) {
		float d = amount / 255.0f;
		return new Color(c.r + d, c.g + d, c.b + d, c.a);
	}

	/// <summary>
	/// A magnitude in min..max with a random sign.
	/// </summary>
	public static float RandomAbs(float min, float max) {
		float v = UnityEngine.Random.Range(min, max);
		return UnityEngine.Random.Range(0, 2) == 0 ? v : -v;
	}

	/*

	tweens: each starts from the object's current value and plays at once

	*/
	public static UITweener TweenA(GameObject g, float duration, float alpha) {
		return TweenAlpha.Begin(g, duration, alpha);
	}

	/// <summary>
	/// Tweens the colour and keeps the alpha; TweenCA tweens the alpha too.
	/// </summary>
	public static UITweener TweenC(GameObject g, float duration, Color c) {
		var t = TweenColor.Begin(g, duration, c);
		t.to = new Color(c.r, c.g, c.b, t.from.a);
		return t;
	}

	public static UITweener TweenCA(GameObject g, float duration, Color c) {
		return TweenColor.Begin(g, duration, c);
	}

	public static UITweener TweenP(GameObject g, float duration, float x, float y) {
		return TweenPosition.Begin(g, duration, new Vector3(x, y, g.transform.localPosition.z));
	}

	/// <summary>
	/// Degrees about z, taken as given, so a turn of 405 spins past a full circle.
	/// </summary>
	public static UITweener TweenR(GameObject g, float duration, float degrees) {
		return TweenRotation.Begin(g, duration, new Vector3(0, 0, degrees));
	}

	public static UITweener TweenS(GameObject g, float duration, float s) {
		return TweenS(g, duration, s, s);
	}

	public static UITweener TweenS(GameObject g, float duration, float sx, float sy) {
		return TweenScale.Begin(g, duration, new Vector3(sx, sy, g.transform.localScale.z));
	}

	public static UITweener TweenSX(GameObject g, float duration, float s) {
		return TweenS(g, duration, s, g.transform.localScale.y);
	}

	public static UITweener TweenSY(GameObject g, float duration, float s) {
		return TweenS(g, duration, g.transform.localScale.x, s);
	}

	public static UITweener TweenX(GameObject g, float duration, float x) {
		return TweenP(g, duration, x, g.transform.localPosition.y);
	}

	public static UITweener TweenY(GameObject g, float duration, float y) {
		return TweenP(g, duration, g.transform.localPosition.x, y);
	}

	/// <summary>
	/// Each From sets the start value and shows it at once, so the object waits there during a
	/// Delay.
	/// </summary>
	public static UITweener FromA(UITweener t, float alpha) {
		((TweenAlpha)t).from = alpha;
		return restart(t);
	}

	public static UITweener FromC(UITweener t, Color c) {
		((TweenColor)t).from = c;
		return restart(t);
	}

	public static UITweener FromR(UITweener t, float degrees) {
		((TweenRotation)t).from = new Vector3(0, 0, degrees);
		return restart(t);
	}

	public static UITweener FromS(UITweener t, float s) {
		var tween = (TweenScale)t;
		tween.from = new Vector3(s, s, tween.from.z);
		return restart(t);
	}

	public static UITweener FromSX(UITweener t, float s) {
		var tween = (TweenScale)t;
		tween.from = new Vector3(s, tween.from.y, tween.from.z);
		return restart(t);
	}

	public static UITweener FromX(UITweener t, float x) {
		var tween = (TweenPosition)t;
		tween.from = new Vector3(x, tween.from.y, tween.from.z);
		return restart(t);
	}

	public static UITweener FromY(UITweener t, float y) {
		var tween = (TweenPosition)t;
		tween.from = new Vector3(tween.from.x, y, tween.from.z);
		return restart(t);
	}

	protected static UITweener restart(UITweener t) {
		t.Sample(0, false);
		return t;
	}

	public static UITweener Delay(UITweener t, float seconds) {
		t.delay = seconds;
		return t;
	}

	public static UITweener EaseNone(UITweener t) {
		t.method = UITweener.Method.Linear;
		t.easing = null;
		return t;
	}

	public static UITweener EaseInBack(UITweener t) {
		t.easing = ease_in_back;
		return t;
	}

	public static UITweener EaseInCubic(UITweener t) {
		t.easing = ease_in_cubic;
		return t;
	}

	public static UITweener EaseInExpo(UITweener t) {
		t.easing = ease_in_expo;
		return t;
	}

	public static UITweener EaseInSine(UITweener t) {
		t.easing = ease_in_sine;
		return t;
	}

	public static UITweener EaseInOutBack(UITweener t) {
		t.easing = ease_in_out_back;
		return t;
	}

	public static UITweener EaseInOutSine(UITweener t) {
		t.easing = ease_in_out_sine;
		return t;
	}

	public static UITweener EaseOutBack(UITweener t) {
		t.easing = ease_out_back;
		return t;
	}

	public static UITweener EaseOutBounce(UITweener t) {
		t.easing = ease_out_bounce;
		return t;
	}

	public static UITweener EaseOutCubic(UITweener t) {
		t.easing = ease_out_cubic;
		return t;
	}

	public static UITweener EaseOutElastic(UITweener t) {
		t.easing = ease_out_elastic;
		return t;
	}

	public static UITweener EaseOutExpo(UITweener t) {
		t.easing = ease_out_expo;
		return t;
	}

	public static UITweener EaseOutSine(UITweener t) {
		t.easing = ease_out_sine;
		return t;
	}

	/*

	Penner's easing curves over the time fraction t, 0 at the start and 1 at the end

	*/
	protected static float ease_in_back(float t) {
		return UITweener.easeInBack(t, 0, 1, 1);
	}

	protected static float ease_in_cubic(float t) {
		return t * t * t;
	}

	protected static float ease_in_expo(float t) {
		return t == 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
	}

	protected static float ease_in_sine(float t) {
		return 1 - Mathf.Cos(t * Mathf.PI / 2);
	}

	protected static float ease_in_out_back(float t) {
		const float s = 1.70158f * 1.525f;
		t *= 2;
		if (t < 1) {
			return 0.5f * (t * t * ((s + 1) * t - s));
		}
		t -= 2;
		return 0.5f * (t * t * ((s + 1) * t + s) + 2);
	}

	protected static float ease_in_out_sine(float t) {
		return -0.5f * (Mathf.Cos(Mathf.PI * t) - 1);
	}

	protected static float ease_out_back(float t) {
		const float s = 1.70158f;
		t -= 1;
		return t * t * ((s + 1) * t + s) + 1;
	}

	protected static float ease_out_bounce(float t) {
		return UITweener.easeOutBounce(t, 0, 1, 1);
	}

	protected static float ease_out_cubic(float t) {
		t -= 1;
		return t * t * t + 1;
	}

	protected static float ease_out_elastic(float t) {
		// Period 0.3 of the whole time; it overshoots and settles on 1.
		if (t == 0 || t == 1) {
			return t;
		}
		return Mathf.Pow(2, -10 * t) * Mathf.Sin((t - 0.075f) * (2 * Mathf.PI) / 0.3f) + 1;
	}

	protected static float ease_out_expo(float t) {
		return t == 1 ? 1 : 1 - Mathf.Pow(2, -10 * t);
	}

	protected static float ease_out_sine(float t) {
		return Mathf.Sin(t * Mathf.PI / 2);
	}

	/// <summary>
	/// Without animation the tween jumps to its end value now.
	/// </summary>
	public static UITweener Animate(UITweener t, bool animated) {
		if (!animated) {
			t.Finish();
		}
		return t;
	}

	/// <summary>
	/// then runs once the tween has finished, after its delay; at once when not animated.
	/// </summary>
	public static UITweener AnimateAndThen(UITweener t, bool animated, CompilerGenerated.VoidCallback then) {
		t.onFinished = delegate {
			then();
		};
		return Animate(t, animated);
	}

	/*

	overlays

	*/
	/// <summary>
	/// A layer's first overlay pauses the player and takes the touch from the puzzle, noting both so
	/// that the layer can give them back when its last overlay leaves.
	/// </summary>
	protected static void pause_for_overlays(ref bool player_pausing, ref bool puzzle_controller_touch_enabled) {
		player_pausing = Player.isPausing;
		Player.isPausing = true;
		PuzzleController p;
		if ((p = GetPuzzleController()) != null && p.isTouchEnable) {
			p.isTouchEnable = false;
			puzzle_controller_touch_enabled = true;
		}
	}

	public static T PresentOverlay<T>() where T : OverlayBase {
		return PresentOverlay<T>(null);
	}

	/// <summary>
	/// setup runs on the new overlay before its Prepare.
	/// </summary>
	public static T PresentOverlay<T>(CompilerGenerated.ObjectCallback setup) where T : OverlayBase {
		return GameObject.Find("OverlayLayer").GetComponent<OverlayLayer>().Present<T>(true, setup);
	}

	public static T PresentPuzzleOverlay<T>(CompilerGenerated.ObjectCallback setup) where T : PuzzleOverlayBase {
		return GameObject.Find("PuzzleOverlayLayer").GetComponent<PuzzleOverlayLayer>().Present<T>(true, setup);
	}

	public static MessageOverlay PresentMessage(string message) {
		return PresentOverlay<MessageOverlay>(delegate(object o) {
			((MessageOverlay)o).Message(message);
		});
	}

	public static ConfirmOverlay PresentConfirm(string message) {
		return PresentOverlay<ConfirmOverlay>(delegate(object o) {
			((ConfirmOverlay)o).Message(message);
		});
	}

	/// <summary>
	/// The leaderboards need a signed-in player; otherwise the player is told so.
	/// </summary>
	public static void PresentRanking() {
		Social.localUser.Authenticate(delegate(bool success) {
			if (success && Social.localUser.authenticated) {
				Social.ShowLeaderboardUI();
			}
			else {
				PresentMessage(I18NModule.Localize("Game Center is not available."));
			}
		});
	}

	/*

	services

	*/
	public static InAppPurchase GetInAppPurchase() {
		return (InAppPurchase)UnityEngine.Object.FindObjectOfType(typeof(InAppPurchase));
	}

	/// <summary>
	/// Null while no board exists.
	/// </summary>
	public static PuzzleController GetPuzzleController() {
		var o = GameObject.Find("PuzzleController");
		return o == null ? null : o.GetComponent<PuzzleController>();
	}

	public static void SendPlayLog(string action) {
		API().SendPlayLog(action);
	}

	public static void Share(string message) {
		((ShareAgent)UnityEngine.Object.FindObjectOfType(typeof(ShareAgent))).StartShare(message);
	}

	public static ServerConnection API() {
		return ServerConnection.instance;
	}

	/// <summary>
	/// Ok goes to ok; any other status to error.
	/// </summary>
	public static CompilerGenerated.StatusCodeHandler APIHandler(CompilerGenerated.VoidCallback ok, CompilerGenerated.StatusCodeHandler error) {
		return delegate(ServerConnection.StatusCode s) {
			if (s == ServerConnection.StatusCode.Ok) {
				ok();
			}
			else {
				error(s);
			}
		};
	}

	/// <summary>
	/// Shows the failure and runs retry when the message is closed.
	/// </summary>
	public static void APIDefaultErrorHandler(ServerConnection.StatusCode s, CompilerGenerated.VoidCallback retry) {
		PresentMessage(I18NModule.Localize("Connection failed. (%0)", new object[] { s.ToString() })).CloseLabelText(I18NModule.Localize("Retry")).CloseHandler(retry);
	}
}
