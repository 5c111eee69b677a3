using UnityEngine;

/// <summary>
/// The lightning stock under the board: five marks for the free stock (L_0 to L_4, 24 apart) and
/// the count of bought lightning. A tap opens the lightning store.
/// </summary>
[System.Serializable]
public class Lightning : MenuMonoBehaviour {
	protected GameObject[] marks = null;
	protected UISprite[] mark_sprites = null;
	protected UILabel count_label = null;

	public void Awake() {
		marks = new GameObject[Player.FREE_LIGHTNING_MAX];
		mark_sprites = new UISprite[marks.Length];
		for (int i = 0; i < marks.Length; i++) {
			marks[i] = GetChild("L_" + i);
			mark_sprites[i] = marks[i].GetComponent<UISprite>();
		}
		count_label = GetChild("Count").GetComponent<UILabel>();
	}

	public void Start() {
		AsButton(gameObject).clickHandler = click_handler;
	}

	public void Update() {
		int free = Player.freeLightning;
		for (int i = 0; i < marks.Length; i++) {
			mark_sprites[i].spriteName = i < free ? "mark_lightning" : "mark_lightning_base";
		}
		count_label.text = I18NModule.Localize("x %0", new object[] { string.Format("{0:#,0}", Player.lightning) });
	}

	public void click_handler() {
		PresentOverlay<LightningStoreOverlay>();
	}

	/// <summary>
	/// Each mark pops in turn, 0.05 s apart, after the delay.
	/// </summary>
	public void Blink(float delay) {
		for (int i = 0; i < marks.Length; i++) {
			EaseOutBack(Delay(FromS(TweenS(marks[i], 0.4f, 1), 1.6f), delay + i * 0.05f));
		}
		EaseOutSine(Delay(FromA(TweenA(count_label.gameObject, 0.4f, 1), 0.3f), delay));
	}
}
