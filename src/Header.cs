using UnityEngine;
using Boo.Lang;

/// <summary>
/// The monster's header above the board: its portrait, name, stage and hit points, and the high
/// score label. The hit points count toward their target so damage and heals read as motion.
/// </summary>
[System.Serializable]
public class Header : MenuMonoBehaviour {
	public long damagedHp = 0;
	public bool damageWillHeal = false;

	protected GameObject monster_image = null;
	protected UITexture monster_image_texture = null;
	protected GameObject monster_name = null;
	protected UILabel monster_name_label = null;
	protected UILabel stage_label = null;
	protected GameObject hp = null;
	protected UILabel hp_label = null;
	protected GameObject high_score = null;
	protected long hp_value = 0;
	protected double shown_hp = 0;

	public Vector3 monsterPosition {
		get {
			return monster_image.transform.TransformPoint(Vector3.zero);
		}
	}

	public void Awake() {
		monster_image = GetChild("MonsterImage");
		monster_image_texture = monster_image.GetComponent<UITexture>();
		monster_name = GetChild("MonsterName");
		monster_name_label = monster_name.GetComponent<UILabel>();
		stage_label = GetChild("Stage").GetComponent<UILabel>();
		hp = GetChild("HP");
		hp_label = hp.GetComponent<UILabel>();
		high_score = GetChild("HighScore");
	}

	public void Start() {
		show_monster(false);
	}

	public void Update() {
		// Eases 20% of the gap a frame-equivalent and snaps within one point.
		double gap = hp_value - shown_hp;
		if (Mathf.Abs((float)gap) > 1) {
			shown_hp += gap * Mathf.Min(1, 0.2f * 30 * Time.deltaTime);
		}
		else {
			shown_hp = hp_value;
		}
		hp_label.text = I18NModule.Localize("HP %0", new object[] { string.Format("{0:#,0}", (long)shown_hp) });
	}

	/// <summary>
	/// A hit: the portrait shakes and the points run down to damagedHp. When the monster will heal
	/// at the end of the turn, the points are tinted until the heal comes.
	/// </summary>
	public void MonsterDamage() {
		hp_value = damagedHp;
		hp_label.color = damageWillHeal ? RGB(0x4AA0A7) : RGB(0xEE0000);
		AnimateAndThen(EaseOutSine(TweenX(monster_image, 0.05f, 12)), true, () => {
			AnimateAndThen(EaseOutSine(TweenX(monster_image, 0.1f, -12)), true, () => {
				EaseOutElastic(TweenX(monster_image, 0.4f, 0));
			});
		});
		EaseOutSine(FromC(TweenC(monster_image, 0.4f, RGB(0xFFFFFF)), RGB(0xFF6666)));
	}

	public void MonsterHeal() {
		hp_value = Player.monster.hp;
		hp_label.color = RGB(0x6BC46B);
		EaseOutBack(FromS(TweenS(hp, 0.4f, 1), 1.3f));
		EaseOutSine(FromC(TweenC(monster_image, 0.6f, RGB(0xFFFFFF)), RGB(0x99FF99)));
	}

	/// <summary>
	/// The portrait vanishes at once; the effect layer scatters its pieces in its place.
	/// </summary>
	public void MonsterDead(Hash eventParams) {
		hp_value = 0;
		Animate(TweenS(monster_image, 0.1f, 0), false);
		EaseOutSine(TweenA(monster_name, 0.3f, 0));
	}

	public void MonsterNew(Hash eventParams) {
		show_monster(true);
	}

	/// <summary>
	/// A new high score makes its label jump while the label counts up to it.
	/// </summary>
	public void HighScore() {
		EaseOutElastic(FromS(TweenS(high_score, 0.8f, 1), 1.4f));
	}

	public void show_monster(bool animated) {
		Monster monster = Player.monster;
		monster_image_texture.mainTexture = LoadCharacterTexture(monster.name);
		monster_name_label.text = monster.localizedName;
		stage_label.text = I18NModule.Localize("Stage %0", new object[] { Player.stage.ToString() });
		hp_value = monster.hp;
		shown_hp = monster.hp;
		hp_label.color = RGB(0xEEEEEE);
		Animate(EaseOutBack(Delay(FromS(TweenS(monster_image, 0.5f, 1), 0), 0.2f)), animated);
		Animate(EaseOutSine(Delay(FromA(TweenA(monster_name, 0.4f, 1), 0), 0.3f)), animated);
	}
}
