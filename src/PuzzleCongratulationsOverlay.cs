/*
 * Shows the end-of-stage congratulations overlay. The caller sets the stage and monster through
 * the chaining setters StageNumber and Monster. Prepare then fills the labels, show_children
 * animates the widgets in and starts the monster motion and fireworks, and hide_children fades
 * them out. The monster motion and the fireworks each reschedule themselves through Invoke, so
 * they keep repeating. Update runs every frame: it jitters the monster's x while it rises and
 * rewrites the turn title from the rank fields. Awake must run before Prepare, because Prepare
 * uses the child references that Awake caches.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UI = UnityEngine;

[Serializable]
public class PuzzleCongratulationsOverlay : PuzzleOverlayBase {
    /// <summary>
    /// A value of 0 or below selects the "Beginning of Adventure" texts in Prepare and
    /// share_click_handler instead of the stage-numbered ones.
    /// </summary>
    public int stageNumber = 0;
    public Monster monster;

    protected GameObject fireworks_prefab;
    protected GameObject panel;
    protected GameObject unit_layer_g;
    protected SimpleUnitLayer unit_layer;
    protected GameObject monster_name;
    protected UILabel monster_name_label;
    protected GameObject monster_image;
    protected UITexture monster_image_texture;
    protected GameObject high_score;
    protected GameObject high_score_title;
    protected GameObject high_score_mark;
    protected GameObject turn_record;
    protected UILabel turn_record_label;
    protected GameObject turn_record_title;
    protected UILabel turn_record_title_label;
    protected GameObject turn_record_mark;
    /// <summary>
    /// Set only in Prepare, when the monster has a leaderboard id. It decides whether the turn
    /// widgets are animated in show_children and hide_children and whether Update rewrites the turn
    /// title.
    /// </summary>
    protected bool turn_record_active = false;
    /// <summary>
    /// A rank of 0 keeps the turn title as plain "TURN". A best value is shown only when it is
    /// positive and below the current turn count.
    /// </summary>
    protected int turn_record_rank = 0;
    protected int turn_record_best = 0;
    /// <summary>
    /// True only while the upward tween in monster_motion runs. Update then uses
    /// monster_rising_time as a 0.06-second timer for the sideways jitter.
    /// </summary>
    protected bool monster_rising = false;
    protected float monster_rising_time = 0;
    protected OverlayButtonCell share;

    public override void Awake() {
	base.Awake ();
        // Loaded once here; make_fireworks instantiates it once per spark.
        fireworks_prefab = (GameObject)Resources.Load("menu/prefab/PuzzleCongratulationsFireworks");

	panel = this.GetChild ("Panel");
	unit_layer_g = GetChild (panel, "SimpleUnitLayer");
	unit_layer = unit_layer_g.GetComponent<SimpleUnitLayer> ();
	monster_name = GetChild (panel, "MonsterName");
	monster_name_label = monster_name.GetComponent<UILabel> ();
	monster_image = GetChild (panel, "MonsterImage");
	monster_image_texture = monster_image.GetComponent<UITexture> ();
	high_score = GetChild (panel, "HighScore");
	high_score_title = GetChild (panel, "HighScoreTitle");
	high_score_mark = GetChild (panel, "MarkGameCenter");
	turn_record = GetChild (panel, "TurnRecord");
	turn_record_label = turn_record.GetComponent<UILabel> ();
	turn_record_title = GetChild (panel, "TurnRecordTitle");
	turn_record_title_label = turn_record_title.GetComponent<UILabel> ();
	turn_record_mark = GetChild (panel, "MarkGameCenterTurn");
    }

    public override void Prepare() {
	title.GetComponent<UILabel>().text = I18NModule.Localize("CONGRATULATIONS!");
	high_score_title.GetComponent<UILabel>().text = I18NModule.Localize("HIGH SCORE");
	if (stageNumber > 0) {
	    monster_name_label.text = I18NModule.Localize("Destroyed Stage %0 : %1", new object[]{stageNumber + "", monster.localizedName});
	} else {
	    monster_name_label.text = I18NModule.Localize("The Beginning of Adventure");
	}
	monster_image_texture.mainTexture = LoadCharacterTexture(monster.name);
	if (!String.IsNullOrEmpty(monster.leaderBoardId)) {
	    turn_record_active = true;
	    // The shown turn count is totalTurn+1 with group separators, so 1234 is shown as "1,235".
	    turn_record_label.text = String.Format("{0:#,0}", monster.totalTurn+1);
	    load_rank();
	} else {
	    SetWidgetActive(turn_record, false);
	    SetWidgetActive(turn_record_title, false);
	    SetWidgetActive(turn_record_mark, false);
	}
    }
    public override float titleDelay {
	get { return 0.8f; }
    }

    public override void show_children(bool animated) {
	// The monster image grows from scale 0 to 1 with an elastic ease after 0.2 s. The motion loop
	// and the unit layer's congratulations notice start only after this tween finishes.
	AnimateAndThen(EaseOutElastic(Delay(FromS(TweenS(monster_image, 0.8f, 1f), 0), 0.2f)), animated, new CompilerGenerated.VoidCallback(() => {
		    start_monster_motion();
		    unit_layer.NotifyCongratulations();
		}));
	// Each label slides in from an off-screen x to its resting x. The delays are staggered from
	// 0.5 s to 0.75 s so the widgets arrive one after another.
	Animate(EaseOutCubic(Delay(FromX(TweenX(monster_name, 0.3f, 0), -640), 0.5f)), animated);
	Animate(EaseOutCubic(Delay(FromX(TweenX(high_score, 0.3f, 100), 740), 0.6f)), animated);
	Animate(EaseOutCubic(Delay(FromX(TweenX(high_score_title, 0.3f, 100), 740), 0.6f)), animated);
	Animate(EaseOutCubic(Delay(FromX(TweenX(high_score_mark, 0.3f, 290), 930), 0.7f)), animated);
	if (turn_record_active) {
	    Animate(EaseOutCubic(Delay(FromX(TweenX(turn_record, 0.3f, 100), 740), 0.65f)), animated);
	    Animate(EaseOutCubic(Delay(FromX(TweenX(turn_record_title, 0.3f, 100), 740), 0.65f)), animated);
	    Animate(EaseOutCubic(Delay(FromX(TweenX(turn_record_mark, 0.3f, 290), 930), 0.75f)), animated);
	}

	// Create runs whether or not the overlay is animated; NotifyShow is sent only in the animated
	// case.
	unit_layer.Create();
	if (animated) {
	    unit_layer.NotifyShow(0.5f);
	}

	show_close(animated, 0.85f).LabelText(I18NModule.Localize("continue")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(close_click_handler)));
	// The share cell is kept in a field so that hide_children can hide it later.
	share = show_button_at(1, animated, 0.9f).LabelText(I18NModule.Localize("Share")).ClickHandler(CompilerGenerated.CellClickHandlerAdapter.Adapt(new CompilerGenerated.VoidCallback(share_click_handler)));


	// The first burst comes after 1 s plus the 0.1–0.6 s that start_fireworks adds.
	start_fireworks(1.0f);

	SoundEffector.Play("congratulations");
    }
    public override void hide_children(bool animated) {
	Animate(EaseInBack(TweenS(monster_image, 0.3f, 0)), animated);
	Animate(Delay(EaseOutSine(FromA(TweenA(monster_name, 0.3f, 0), 1)), 0.04f), animated);
	Animate(Delay(EaseOutSine(FromA(TweenA(high_score, 0.3f, 0), 1)), 0.04f), animated);
	Animate(Delay(EaseOutSine(FromA(TweenA(high_score_title, 0.3f, 0), 1)), 0.04f), animated);
	Animate(Delay(EaseOutSine(FromA(TweenA(high_score_mark, 0.3f, 0), 1)), 0.04f), animated);
	if (turn_record_active) {
	    Animate(Delay(EaseOutSine(FromA(TweenA(turn_record, 0.3f, 0), 1)), 0.04f), animated);
	    Animate(Delay(EaseOutSine(FromA(TweenA(turn_record_title, 0.3f, 0), 1)), 0.04f), animated);
	    Animate(Delay(EaseOutSine(FromA(TweenA(turn_record_mark, 0.3f, 0), 1)), 0.04f), animated);
	}
	Animate(Delay(EaseOutSine(FromA(TweenA(unit_layer_g, 0.3f, 0), 1)), 0.05f), animated);

	hide_close(animated, 0.05f);
	hide_button(share, animated, 0.05f);
    }

    public void start_monster_motion() {
	// Waits a random 0.5–1.5 s before each cycle of monster motion.
	Invoke("monster_motion", 0.5f + UI.Random.Range(0, 1f));
    }
    public void monster_motion() {
	var rx = UI.Random.Range(0, 0.5f);
	// The euler z angle lies in [0, 360), so subtracting 360 gives a negative angle. For example,
	// 350 gives -10, and the chain then tilts -10 → -10.5 → -5 → -10.
	var cr = monster_image.transform.localRotation.eulerAngles.z - 360;
	AnimateAndThen(EaseNone(FromR(TweenR(monster_image, 0.3f, cr * 1.05f), cr)), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
		return AnimateAndThen(EaseOutSine(FromR(TweenR(monster_image, 2.7f + rx, cr/2), cr * 1.05f)), true, CompilerGenerated.DelegateAdapter.Adapt(new CompilerGenerated.TweenFactory(() => {
			return EaseOutSine(FromR(TweenR(monster_image, 0.18f, cr), cr/2));
		    })));
	    })));
	// The image rises 64 units linearly over 3 + rx seconds while Update jitters its x. It then
	// bounces back down to cy in 0.2 s and calls start_monster_motion, which closes the loop.
	var cy = monster_image.transform.localPosition.y;
	monster_rising = true;
	monster_rising_time = 0;
	AnimateAndThen(EaseNone(TweenY(monster_image, 3.0f + rx, cy + 64.0f)), true, new CompilerGenerated.VoidCallback(() => {
		monster_rising = false;
		AnimateAndThen(EaseOutBounce(TweenY(monster_image, 0.2f, cy)), true, new CompilerGenerated.VoidCallback(start_monster_motion));
	    }));
    }
    public void Update() {
	if (monster_rising) {
	    monster_rising_time += UI.Time.deltaTime;
	    if (monster_rising_time >= 0.06f) {
		monster_rising_time = 0;
		// The jitter sets x to an absolute value in ±5, not an offset from the previous x.
		float new_x = UI.Random.Range(-5.0f, 5.0f);
		Vector3 p = monster_image.transform.localPosition;
		p.x = new_x;
		monster_image.transform.localPosition = p;
	    }
	} else {
	    // When the monster is not rising, x is pinned back to 0 every frame.
	    float new_x = 0;
	    Vector3 p = monster_image.transform.localPosition;
	    p.x = new_x;
	    monster_image.transform.localPosition = p;
	}
	if (turn_record_active) {
	    if (turn_record_rank == 0) {
		turn_record_title_label.text = I18NModule.Localize("TURN");
	    } else if (turn_record_best > 0 && turn_record_best < monster.totalTurn+1) {
		turn_record_title_label.text = I18NModule.Localize("TURN (BEST:%0 #%1)", new object[]{String.Format("{0:#,0}", turn_record_best), String.Format("{0:#,0}", turn_record_rank)});
	    } else {
		turn_record_title_label.text = I18NModule.Localize("TURN (#%0)", new object[]{String.Format("{0:#,0}", turn_record_rank)});
	    }
	}
    }

    public void start_fireworks() {
	this.start_fireworks(0);
    }
    public void start_fireworks(float delay) {
	// The no-argument overload passes 0, so repeated bursts come 0.1–0.6 s apart.
	Invoke("make_fireworks", delay + 0.1f + UI.Random.Range(0, 0.5f));
    }
    public void make_fireworks() {
	// Each call fires two separate bursts, each with its own color, centre, radius, speed and
	// duration.
	for (int i = 0; i < 2; i++) {
	    UI.Color color;
	    // There is an even chance of taking a color from the monster's palette or using the fixed
	    // light color.
	    if (UI.Random.Range(0, 2) < 1) {
		// The palettes are keyed by monster name. The cast yields null when there is no entry, and
		// in that case the default palette is used.
		var colors = ((Hashtable)BrokenMonsterPiece.COLORS)[monster.name] as Boo.Lang.List;
		if (colors == null) {
		    colors = BrokenMonsterPiece.DEFAULT_COLORS;
		}
		color = RGB(Convert.ToUInt32(colors[UI.Random.Range(0, colors.Count)]));
	    } else {
		color = RGB(0xefefef);
	    }
	    // Gives a whole spark count of 8 to 16.
	    var spark_count = UI.Mathf.Floor(UI.Random.Range(8f, 16f));
	    var sx = UI.Random.Range(-300.0f, 300.0f);
	    var sy = UI.Random.Range(-100.0f, 400.0f);
	    var sr = UI.Random.Range(12.0f, 24.0f);
	    var sv = UI.Random.Range(300.0f, 600.0f);
	    var sd = UI.Random.Range(0.2f, 0.4f);
	    for (int j = 0; j < spark_count; j++) {
		// The angles are evenly spaced around the circle. Each spark's offset is added to sx and
		// sy cumulatively, so the start points trace a ring. Each velocity points outward along
		// its angle at speed sv.
		var rad = 2 * UI.Mathf.PI / spark_count * j;
		sx += sr * UI.Mathf.Cos(rad);
		sy += sr * UI.Mathf.Sin(rad);
		var vx = sv * UI.Mathf.Cos(rad);
		var vy = sv * UI.Mathf.Sin(rad);

		var obj = (GameObject)Instantiate(fireworks_prefab);
		obj.transform.parent = this.transform;
		obj.GetComponent<PuzzleCongratulationsFireworks>().Initialize(new Vector3(sx, sy, 0), new Vector3(vx, vy, 0), sd, color);
	    }
	}

	// Schedules the next burst, so the fireworks continue for as long as the overlay exists.
	this.start_fireworks();
    }

    public void close_click_handler() {
	// When the current stage is nonzero and equals the maximum stage, a stage select opens in
	// progress mode. This overlay then closes only when that stage select closes.
	if (Player.stage != 0 && Player.stage == Player.maxStage) {
	    PresentOverlay<StageSelectOverlay>(CompilerGenerated.StageSelectOverlayAdapter.Adapt(new CompilerGenerated.OverlaySelector(o => o.ProgressMode()))).closeHandler = CompilerGenerated.OverlayCloseAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
		    Close();
		}));
	} else {
	    Close();
	}
    }
    public void share_click_handler() {
	Achievement.FirstShare("cleared_a_stage");
	if (stageNumber > 0) {
	    Share(I18NModule.Localize("I destroyed Stage %0 : %1 in @playMUJO! #mujo", new object[]{stageNumber + "", monster.localizedName}));
	} else {
	    Share(I18NModule.Localize("The Beginning of Adventure on @playMUJO #mujo"));
	}
    }

    public void load_rank() {
    }

    /// <summary>
    /// Chaining setters that return this. They must be called before Prepare, which reads
    /// stageNumber and monster.
    /// </summary>
    public PuzzleCongratulationsOverlay StageNumber(int sn) {
	stageNumber = sn;
	return this;
    }
    public PuzzleCongratulationsOverlay Monster(Monster m) {
	monster = m;
	return this;
    }
}
