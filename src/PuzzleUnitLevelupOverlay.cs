/*
 * Level-up popup for a Unit. Callers set the unit and its previous level, attack and cooldown
 * through the chainable setters, and Prepare then writes the level change and any attack or
 * cooldown gains into labels. show_children slides those labels in, plays a sound and starts
 * fireworks. make_fireworks spawns two bursts of sparks from the prefab loaded in Awake and
 * schedules itself again, so bursts keep coming at random intervals while the overlay exists.
 */
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

using Random = UnityEngine.Random;

[Serializable]
public class PuzzleUnitLevelupOverlay : PuzzleUnitOverlay
{
    public Unit unit;
    public int prevLv;
    public float prevAtk;
    public int prevCoolDown;

    protected GameObject fireworks_prefab;
    protected GameObject level;
    protected UILabel    level_label;
    protected GameObject description;
    protected UILabel    description_label;
    protected GameObject share;

    public override void Awake() {
        base.Awake();

        // make_fireworks reads a PuzzleCongratulationsFireworks component from every instance of
        // this prefab.
        fireworks_prefab  = (GameObject)Resources.Load("menu/prefab/PuzzleCongratulationsFireworks");
        level             = GetChild("Level");
        level_label       = level.GetComponent<UILabel>();
        description       = GetChild("Description");
        description_label = description.GetComponent<UILabel>();
        share             = GetChild("Share");

        AsButton(share).clickHandler = share_click_handler;
    }

    public override string comment {
        get {
            // Attack is shown as a percent with one decimal, by truncation. For example, atk
            // 0.1234 gives (int)123.4 = 123, then 12.3.
            return I18NModule.Localize("%0\n\nStatus:\nLevel %1\nAttack %2%\nEXP %3/%4",
                new object[] { base.comment, unit.lv.ToString(), ((int)(unit.atk * 1000f) / 10f).ToString(),
                               unit.exp.ToString(), unit.maxExp.ToString() });
        }
    }

    public override void Prepare() {
        base.Prepare();
        title.GetComponent<UILabel>().text = I18NModule.Localize("LEVEL UP!");
        level_label.text = I18NModule.Localize("Lv.%0 → Lv.%1",
            new object[] { prevLv.ToString(), unit.lv.ToString() });
        string changes = string.Empty;

        // The gain is rounded, not truncated. For example, 0.15 - 0.1 gives 50 / 10 = 5.
        if (unit.atk != prevAtk)
            changes += I18NModule.Localize("attack +%0%",
                new object[] { ((int)Mathf.Round((unit.atk - prevAtk) * 1000f) / 10f).ToString() });
        // The newline goes in only when an attack line already exists. Either line can therefore
        // appear alone, and the text stays empty when neither value changed.
        if (unit.maxCoolDownCount != prevCoolDown) {
            if (changes != string.Empty)
                changes += "\n";
            changes += I18NModule.Localize("cooldown -%0",
                new object[] { (prevCoolDown - unit.maxCoolDownCount).ToString() });
        }

        description_label.text = changes;
    }

    public override float baseDelay {
        get { return 0.2f; }
    }
    public override void show_children(bool animated) {
        // Level slides in from x -640 and description from +640 to x 0, and share fades in last.
        Animate(Delay(EaseOutCubic(FromX(TweenX(level,       0.4f, 0), -640f)), 0.42f), animated);
        Animate(Delay(EaseOutCubic(FromX(TweenX(description, 0.4f, 0),  640f)), 0.44f), animated);
        Animate(Delay(EaseOutSine (FromA(TweenA(share,       0.4f, 1f),    0)), 0.8f),  animated);

        show_close(animated, 0.75f).LabelText(I18NModule.Localize("OK"));
        // The first burst comes 1.1 to 1.6 s after showing, since start_fireworks adds 0.1 s plus
        // up to 0.5 s at random.
        start_fireworks(1f);

        SoundEffector.Play("god_lvup_done");
    }

    public override void hide_children(bool animated) {
        Animate(Delay(EaseOutSine(FromA(TweenA(level,       0.3f, 0), 1f)), 0.02f), animated);
        Animate(Delay(EaseOutSine(FromA(TweenA(description, 0.3f, 0), 1f)), 0.03f), animated);
        Animate(Delay(EaseOutSine(FromA(TweenA(share,       0.3f, 0), 1f)), 0.07f), animated);

        hide_close(animated, 0.05f);
    }

    public override Vector3 random_force() {
        return Vector3.zero;
    }
    public override Vector3 destination() {
        return new Vector3(-152, -163, 0);
    }

    public void share_click_handler() {
        Share(I18NModule.Localize("Checkout my %0 in @playMUJO! #mujo",
            new object[] { master.localizedName }));
    }

    public void start_fireworks() {
        start_fireworks(0);
    }
    public void start_fireworks(float delay) {
        // Invoke finds the method by its name string, so renaming make_fireworks stops the bursts
        // without a compile error.
        Invoke("make_fireworks", delay + 0.1f + Random.Range(0f, 0.5f));
    }

    public void make_fireworks() {
        for (int i = 0; i < 2; i++) {
            Color color;
            // Even odds between a random entry of UnitCell.COLORS, unboxed as a uint, and light
            // grey.
            if (Random.Range(0f, 2f) < 1f)
                color = RGB(RuntimeServices.UnboxUInt32(
                    UnitCell.COLORS[Random.Range(0, UnitCell.COLORS.Count)]));
            else
                color = RGB(0xEEEEEEu);
            // Floor gives a whole spark count, which serves as both the loop bound and the divisor
            // of the circle.
            float spark_count = Mathf.Floor(Random.Range(8f, 16f));
            float x = Random.Range(-300f, 300f);
            float y = Random.Range(-100f, 400f);
            float step = Random.Range(12f, 24f);
            float speed = Random.Range(300f, 600f);
            float spark_scale = Random.Range(0.2f, 0.4f);

            for (int j = 0, count = (int)spark_count; j < count; j++) {
                // With 8 sparks, j = 2 gives pi/2, so that spark flies straight up at speed.
                float rad = 2 * Mathf.PI / spark_count * j;
                // The offset accumulates onto x/y instead of being measured from a fixed centre,
                // so the start points trace a polygon with sides of length step rather than a circle.
                x += step * Mathf.Cos(rad);
                y += step * Mathf.Sin(rad);
                float vx = speed * Mathf.Cos(rad);
                float vy = speed * Mathf.Sin(rad);

                GameObject go = (GameObject)Instantiate(fireworks_prefab);
                go.transform.parent = transform;
                PuzzleCongratulationsFireworks f = go.GetComponent<PuzzleCongratulationsFireworks>();
                f.Initialize(new Vector3(x, y, 0), new Vector3(vx, vy, 0), spark_scale, color);
            }
        }

        // Calling again with no delay keeps bursts coming every 0.1 to 0.6 s.
        start_fireworks();
    }

    public PuzzleUnitLevelupOverlay Unit(Unit u) {
        unit = u;
        return this;
    }

    public PuzzleUnitLevelupOverlay PrevLv(int l) {
        prevLv = l;
        return this;
    }

    public PuzzleUnitLevelupOverlay PrevAtk(float a) {
        prevAtk = a;
        return this;
    }

    public PuzzleUnitLevelupOverlay PrevCoolDown(int c) {
        prevCoolDown = c;
        return this;
    }
}
