/*
 * Keeps one grid cell in step with the Unit it holds. Awake caches the child widgets, Initialize
 * wires the buttons and tint, and Update reads the unit every frame for the level text, experience
 * bar, cool-down overlay, use-skill badge and power label. update() shows or hides widgets by
 * comparing the unit and replace state with *_visible flags, so each transition plays once per
 * change. The experience bar halts while a level-up overlay is open and resumes from that
 * overlay's close handler.
 */
using CompilerGenerated;
using UnityEngine;

[System.Serializable]
public class UnitCell : GridCell<Unit>
{
	protected GameObject skill_fire_prefab;
	protected GameObject unit_image;
	protected UISprite unit_image_sprite;
	/// <summary>
	/// Each *_visible flag records whether its widget was last shown, and all start true, so the
	/// first update() or dismiss call with no unit hides the widget.
	/// </summary>
	protected bool unit_image_visible = true;
	/// <summary>
	/// Resting y of the unit image, read in Awake; update() drops the image from 80 units above
	/// this back down to it.
	/// </summary>
	protected float unit_image_y;
	protected GameObject exp_meter;
	protected UIWidget exp_meter_widget;
	protected GameObject exp_meter_background;
	protected bool exp_meter_visible = true;
	/// <summary>
	/// Cleared while a level-up overlay is open so update_exp_meter leaves the bar alone; the
	/// overlay's close handler sets it again.
	/// </summary>
	protected bool exp_meter_updatable = true;
	protected GameObject level;
	protected UILabel level_label;
	protected bool level_visible = true;
	protected GameObject shadow;
	protected UIWidget shadow_widget;
	protected bool shadow_visible = true;
	/// <summary>
	/// Set between NotifyUnitReplaceBegan and NotifyUnitReplaceEnd; it reroutes image taps to
	/// replaceClickHandler and hides the use-skill badge and power label.
	/// </summary>
	protected bool is_replacing;
	protected bool is_replace_selectable;
	protected GameObject replace;
	protected bool replace_visible = true;
	protected GameObject cool_down;
	protected UILabel cool_down_label;
	protected GameObject cool_down_frame;
	protected GameObject cool_down_fill;
	protected UISprite cool_down_fill_sprite;
	protected bool cool_down_visible = true;
	protected GameObject skill_name;
	protected UILabel skill_name_label;
	protected bool skill_name_visible = true;
	protected GameObject use_skill;
	protected GameObject use_skill_label;
	protected GameObject use_skill_lightning;
	protected UILabel use_skill_lightning_label;
	protected bool use_skill_visible = true;
	protected GameObject power;
	protected GameObject power_mark;
	protected GameObject power_label_g;
	protected UILabel power_label;
	protected bool power_visible = true;
	/// <summary>
	/// Stats recorded by remember_status; after a level change they are passed to the level-up
	/// overlay as the previous values.
	/// </summary>
	protected int cur_lv;
	protected float cur_atk;
	protected int cur_cooldown;
	public UnitCellClickHandler infoClickHandler;
	public UnitCellClickHandler skillClickHandler;
	public UnitCellClickHandler replaceClickHandler;

	/// <summary>
	/// Hex RGB colours for the experience bar and shadow, chosen by the cell's index in Initialize;
	/// cells with index 3 or more keep their prefab colours.
	/// </summary>
	[System.NonSerialized]
	public static Boo.Lang.List COLORS = new Boo.Lang.List(new object[] { 0x4A9FA7, 0x175D60, 0xECE632 }, true);

	public Unit unit
	{
		get { return data; }
		set { data = value; }
	}

	/// <summary>
	/// Later methods use these cached children without null checks. The bar's x scale starts at 0,
	/// an empty bar.
	/// </summary>
	public void Awake()
	{
		skill_fire_prefab = (GameObject)Resources.Load("menu/prefab/WindFire");
		unit_image = GetChild("UnitImage");
		unit_image_sprite = unit_image.GetComponent<UISprite>();
		unit_image_sprite.pivot = UIWidget.Pivot.Bottom;
		unit_image_y = unit_image.transform.localPosition.y;
		exp_meter = GetChild("EXPMeter");
		Vector3 exp_scale = exp_meter.transform.localScale;
		exp_scale.x = 0f;
		exp_meter.transform.localScale = exp_scale;
		exp_meter_widget = exp_meter.GetComponent<UIWidget>();
		exp_meter_background = GetChild("EXPMeterBackground");
		level = GetChild("Level");
		level_label = level.GetComponent<UILabel>();
		shadow = GetChild("Shadow");
		shadow_widget = shadow.GetComponent<UIWidget>();
		replace = GetChild("Replace");
		cool_down = GetChild("CoolDown");
		cool_down_label = cool_down.GetComponent<UILabel>();
		cool_down_frame = GetChild("CoolDownFrame");
		cool_down_fill = GetChild("CoolDownFill");
		cool_down_fill_sprite = cool_down_fill.GetComponent<UISprite>();
		skill_name = GetChild("SkillName");
		skill_name_label = MenuMonoBehaviour.GetChild(skill_name, "Label").GetComponent<UILabel>();
		use_skill = GetChild("UseSkill");
		use_skill_label = MenuMonoBehaviour.GetChild(use_skill, "Label");
		use_skill_lightning = MenuMonoBehaviour.GetChild(use_skill, "Lightning");
		use_skill_lightning_label = MenuMonoBehaviour.GetChild(use_skill_lightning, "Label").GetComponent<UILabel>();
		power = GetChild("Power");
		power_label_g = MenuMonoBehaviour.GetChild(power, "Label");
		power_label = power_label_g.GetComponent<UILabel>();
		power_mark = MenuMonoBehaviour.GetChild(power, "Mark");
	}

	/// <summary>
	/// Hides the cool-down, skill-name and use-skill widgets at once, since their flags start true.
	/// </summary>
	public void Start()
	{
		use_skill_label.GetComponent<UILabel>().text = I18NModule.Localize("Use Skill");
		dismiss_cool_down(false);
		dismiss_skill_name(false);
		dismiss_use_skill(false);
	}

	public void Update()
	{
		if (unit != null)
		{
			if (unit.isLevelMax)
			{
				level_label.text = "Lv.Max";
			}
			else
			{
				level_label.text = "Lv." + unit.lv;
			}
		}
		else
		{
			level_label.text = string.Empty;
		}

		if (unit != null)
		{
			update_exp_meter(true);
		}

		if (unit != null)
		{
			float fill;
			// Entering cool-down fades the counter, frame and fill in after 0.25 s, starts the
			// fill at 0 and tints the image grey with ColorButton colour changes off; leaving
			// reverses this after 0.6 s.
			if (unit.coolDownCount > 0)
			{
				if (!cool_down_visible)
				{
					cool_down_visible = true;
					MenuMonoBehaviour.SetWidgetActive(cool_down, true);
					MenuMonoBehaviour.SetWidgetActive(cool_down_frame, true);
					MenuMonoBehaviour.SetWidgetActive(cool_down_fill, true);
					cool_down_fill_sprite.fillAmount = 0f;
					MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down, 0.4f, 1f), 0f), 0.25f));
					MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_frame, 0.4f, 1f), 0f), 0.25f));
					MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_fill, 0.4f, 1f), 0f), 0.25f));
					unit_image.GetComponent<ColorButton>().colorChangeEnabled = false;
					MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenCA(unit_image, 0.4f, MenuMonoBehaviour.RGBA(0x888888u, 1f)), 0.25f));
				}
				cool_down_label.text = unit.coolDownCount.ToString();
				// Elapsed share of the cool-down: coolDownCount 2 of a master coolDown 5 gives 1 -
				// 2/5 = 0.6.
				fill = 1f - (float)unit.coolDownCount / (float)unit.master.coolDown;
			}
			else
			{
				if (cool_down_visible)
				{
					cool_down_visible = false;
					cool_down_label.text = "0";
					MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down, 0.3f, 0f), 1f), 0.6f)), true, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down, false)));
					MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_frame, 0.3f, 0f), 1f), 0.6f)), true, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down_frame, false)));
					MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_fill, 0.3f, 0f), 1f), 0.6f)), true, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down_fill, false)));
					unit_image.GetComponent<ColorButton>().colorChangeEnabled = true;
					MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.Delay(MenuMonoBehaviour.TweenC(unit_image, 0.3f, MenuMonoBehaviour.RGB(0xFFFFFFu)), 0.6f));
				}
				fill = 1f;
			}
			// Eases toward the target at six times the gap per second, snapping within 0.01: from
			// 0.2 toward 0.6 at 60 fps, 0.2 + 0.4 * 6 / 60 = 0.24.
			float delta = fill - cool_down_fill_sprite.fillAmount;
			if (Mathf.Abs(delta) > 0.01f)
			{
				cool_down_fill_sprite.fillAmount = cool_down_fill_sprite.fillAmount + delta * 6f * Time.deltaTime;
			}
			else
			{
				cool_down_fill_sprite.fillAmount = fill;
			}
		}

		if (unit != null)
		{
			// The badge pops in after 0.6 s; dismiss_use_skill does nothing once hidden, so the
			// else branch can run every frame.
			if (unit.canUseSkill && UnitSkill.IsActive(unit) && !is_replacing)
			{
				if (!use_skill_visible)
				{
					use_skill_visible = true;
					use_skill.GetComponent<UseSkill>().reset();
					MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(use_skill, 0.4f, 1f), 0f), 0.6f));
				}
			}
			else
			{
				dismiss_use_skill(true);
			}
		}

		if (unit != null)
		{
			// atk shows as a percentage with one decimal, truncated: 0.1239 gives (int)123.9 =
			// 123, then 12.3, put into the localized '+%0%' template.
			power_label.text = I18NModule.Localize("+%0%", new object[] { ((int)(unit.atk * 1000f) / 10f).ToString() });
			float label_width = power_label.printedSize.x;
			// With a printed label width of 60, total_width is 84, the mark goes to -42 + 13 = -29
			// and the label centre to -29 + 11 + 30 = 12, so its right edge lands at 42.
			float total_width = label_width + 26f - 2f;
			Vector3 mark_position = power_mark.transform.localPosition;
			mark_position.x = total_width / -2f + 13f;
			power_mark.transform.localPosition = mark_position;
			Vector3 label_position = power_label_g.transform.localPosition;
			label_position.x = power_mark.transform.localPosition.x + 13f - 2f + label_width / 2f;
			power_label_g.transform.localPosition = label_position;
		}
	}

	/// <summary>
	/// Also restores touch, colour changes and a white tint on the image; does nothing when already
	/// hidden.
	/// </summary>
	public void dismiss_cool_down(bool animated)
	{
		if (cool_down_visible)
		{
			cool_down_visible = false;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down, 0.3f, 0f), 1f)), animated, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down, false)));
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_frame, 0.3f, 0f), 1f)), animated, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down_frame, false)));
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(cool_down_fill, 0.3f, 0f), 1f)), animated, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(cool_down_fill, false)));
			MenuMonoBehaviour.AsButton(unit_image).touchEnabled = true;
			unit_image.GetComponent<ColorButton>().colorChangeEnabled = true;
			MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.TweenC(unit_image, 0.3f, MenuMonoBehaviour.RGB(0xFFFFFFu))), animated);
		}
	}

	public void dismiss_skill_name(bool animated)
	{
		if (skill_name_visible)
		{
			skill_name_visible = false;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(skill_name, 0.4f, 0f), 1f)), animated, new VoidCallback(() => MenuMonoBehaviour.SetWidgetActive(skill_name, false)));
		}
	}

	public void dismiss_use_skill(bool animated)
	{
		if (use_skill_visible)
		{
			use_skill_visible = false;
			MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseInBack(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(use_skill, 0.4f, 0f), 1f)), animated);
		}
	}

	/// <summary>
	/// Syncs visibility without animation, then snaps the bar to the unit's experience, which also
	/// records its stats.
	/// </summary>
	public override void Initialize()
	{
		MenuMonoBehaviour.AsButton(unit_image).clickHandler = new VoidCallback(unit_click_handler);
		MenuMonoBehaviour.AsButton(replace).clickHandler = new VoidCallback(replace_click_handler);
		MenuMonoBehaviour.AsButton(replace).SoundEffect = "menu_done";
		if ((int)index < COLORS.Count)
		{
			Color color = MenuMonoBehaviour.RGB(System.Convert.ToUInt32(COLORS[(int)index]));
			exp_meter_widget.color = color;
			shadow_widget.color = color;
		}
		update(false);
		if (unit != null)
		{
			update_exp_meter(false);
		}
	}

	/// <summary>
	/// Clearing unit and calling update(false) first snaps every widget hidden, so update(true)
	/// with the new unit replays the full entry animation even if a unit was shown. Snapping the
	/// bar first keeps the new unit's level from counting as a level-up.
	/// </summary>
	public void NotifyUnitAdded(Unit u)
	{
		unit = null;
		update(false);
		dismiss_cool_down(false);
		dismiss_skill_name(false);
		dismiss_use_skill(false);
		unit = u;
		update_exp_meter(false);
		update(true);
	}

	public void NotifyUnitRemoved()
	{
		unit = null;
		update(true);
		dismiss_cool_down(true);
		dismiss_skill_name(false);
		dismiss_use_skill(true);
	}

	/// <summary>
	/// Squashes the image to the 1.2, 0.8 scale pair, optionally spawns the fire effect 68 units up
	/// inside this cell, stretches to 0.75, 1.25 and eases back to 1; each stage starts from the
	/// previous one's callback.
	/// </summary>
	public void NotifyUnitInvokedSkill(bool with_fire)
	{
		MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutExpo(MenuMonoBehaviour.TweenS(unit_image, 0.1f, 1.2f, 0.8f)), true, new VoidCallback(() =>
		{
			if (with_fire)
			{
				GameObject fire = (GameObject)Instantiate(skill_fire_prefab);
				fire.transform.parent = transform;
				fire.transform.localPosition = new Vector3(0f, 68f, 0f);
				fire.transform.localScale = Vector3.one;
			}
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInSine(MenuMonoBehaviour.TweenS(unit_image, 0.18f, 0.75f, 1.25f)), true, new VoidCallback(() =>
			{
				MenuMonoBehaviour.EaseOutBack(MenuMonoBehaviour.TweenS(unit_image, 0.2f, 1f));
			}));
		}));
	}

	public void NotifyUnitReplaceBegan(bool selectable)
	{
		is_replacing = true;
		is_replace_selectable = selectable;
		update(true);
	}

	public void NotifyUnitReplaceEnd()
	{
		is_replacing = false;
		update(true);
	}

	/// <summary>
	/// Only widgets whose *_visible flag disagrees with the current state are touched, so repeated
	/// calls do not restart tweens.
	/// </summary>
	public void update(bool animated)
	{
		bool update_sprite = true;
		if (unit != null)
		{
			float delay = 0f;
			if (!unit_image_visible)
			{
				unit_image_visible = true;
				activate(unit_image);
				// Scale is reset to 1 first because the hide path shrinks the image to 0.
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.TweenS(unit_image, 1f, 1f), false);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.FromA(MenuMonoBehaviour.TweenA(unit_image, 0.3f, 1f), 0f)), delay), animated);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutBounce(MenuMonoBehaviour.FromY(MenuMonoBehaviour.TweenY(unit_image, 0.5f, unit_image_y), unit_image_y + 80f)), delay), animated);
			}
		}
		else
		{
			if (unit_image_visible)
			{
				unit_image_visible = false;
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseInBack(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(unit_image, 0.4f, 0f), 1f)), animated, new VoidCallback(() => deactivate(unit_image)));
				// Keeps the old sprite while the image shrinks away.
				update_sprite = false;
			}
		}

		if (unit != null)
		{
			if (!exp_meter_visible)
			{
				exp_meter_visible = true;
				activate(exp_meter);
				activate(exp_meter_background);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(exp_meter, 0.3f, 1f)), animated);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(exp_meter_background, 0.3f, 1f)), animated);
			}
			if (!level_visible)
			{
				level_visible = true;
				activate(level);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(level, 0.3f, 1f)), animated);
			}
		}
		else
		{
			if (level_visible)
			{
				level_visible = false;
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(level, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(level)));
			}
			if (exp_meter_visible)
			{
				exp_meter_visible = false;
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(exp_meter, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(exp_meter)));
				MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(exp_meter_background, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(exp_meter_background)));
			}
		}

		// The shadow stays up for an empty cell during replace mode.
		if (is_replacing || unit != null)
		{
			if (!shadow_visible)
			{
				shadow_visible = true;
				activate(shadow);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(shadow, 0.3f, 1f)), 0.45f), animated);
			}
		}
		else if (shadow_visible)
		{
			shadow_visible = false;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(shadow, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(shadow)));
		}

		if (is_replacing && is_replace_selectable)
		{
			if (!replace_visible)
			{
				replace_visible = true;
				activate(replace);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.TweenA(replace, 0.1f, 1f), false);
				MenuMonoBehaviour.Delay(MenuMonoBehaviour.FromS(MenuMonoBehaviour.TweenS(replace, 0.3f, 1f), 0f), 0.7f);
			}
		}
		else if (replace_visible)
		{
			replace_visible = false;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(replace, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(replace)));
		}

		// Runs on every call: with a skill cost the label moves up to y 8 beside the lightning
		// icon and its 'x%0' cost text; otherwise it is centred at y 0 and the icon hidden.
		if (unit != null && unit.master.skillCost > 0)
		{
			Vector3 label_position = use_skill_label.transform.localPosition;
			label_position.y = 8f;
			use_skill_label.transform.localPosition = label_position;
			MenuMonoBehaviour.SetWidgetActive(use_skill_lightning, true);
			use_skill_lightning_label.text = I18NModule.Localize("x%0", new object[] { unit.master.skillCost.ToString() });
		}
		else
		{
			Vector3 label_position = use_skill_label.transform.localPosition;
			label_position.y = 0f;
			use_skill_label.transform.localPosition = label_position;
			MenuMonoBehaviour.SetWidgetActive(use_skill_lightning, false);
		}

		if (unit != null && !is_replacing)
		{
			if (!power_visible)
			{
				power_visible = true;
				activate(power);
				MenuMonoBehaviour.Animate(MenuMonoBehaviour.Delay(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(power, 0.3f, 1f)), 0.45f), animated);
			}
		}
		else if (power_visible)
		{
			power_visible = false;
			MenuMonoBehaviour.AnimateAndThen(MenuMonoBehaviour.EaseOutSine(MenuMonoBehaviour.TweenA(power, 0.3f, 0f)), animated, new VoidCallback(() => deactivate(power)));
		}

		if (update_sprite)
		{
			// A unit named 'Red Knight' maps to 'character_Red_Knight'.
			unit_image_sprite.spriteName = unit == null ? null : "character_" + unit.name.Replace(" ", "_");
		}
	}

	/// <summary>
	/// Needs a non-null unit. The non-animated path, and any frame where the bar already matches
	/// expScale within 0.001, snaps to expScale and records stats.
	/// </summary>
	public void update_exp_meter(bool animated)
	{
		if (!exp_meter_updatable)
		{
			return;
		}
		if (animated && !(Mathf.Abs(unit.expScale - exp_meter.transform.localScale.x) < 0.001f))
		{
			// After a level change the bar heads for full first. Each step covers 3.2 times the
			// gap per second: 0.5 toward 1 at 60 fps gives 0.5 + 0.5 * 3.2 / 60 ≈ 0.527.
			float target = cur_lv == unit.lv ? unit.expScale : 1f;
			Vector3 scale = exp_meter.transform.localScale;
			scale.x = scale.x + (target - scale.x) * 3.2f * Time.deltaTime;
			exp_meter.transform.localScale = scale;
			// At a full bar after a level change, updates freeze and the level-up overlay opens
			// with the recorded stats, placed 72 units above the unit image's origin in the root
			// widget's space.
			if (cur_lv != unit.lv && !(exp_meter.transform.localScale.x < 0.99f))
			{
				scale = exp_meter.transform.localScale;
				scale.x = 1f;
				exp_meter.transform.localScale = scale;
				exp_meter_updatable = false;
				Vector3 first_position = unit_image.transform.TransformPoint(Vector3.zero);
				first_position = GetComponent<UIWidget>().root.transform.InverseTransformPoint(first_position) + new Vector3(0f, 72f, 0f);
				MenuMonoBehaviour.PresentPuzzleOverlay<PuzzleUnitLevelupOverlay>(LevelupOverlayAdapter.Adapt(new LevelUpOverlayFactory(o =>
					o.PrevLv(cur_lv).PrevAtk(cur_atk).PrevCoolDown(cur_cooldown).Unit(unit).Master(unit.master).FirstPosition(first_position)
				))).closeHandler = PuzzleOverlayAdapter.Adapt(new VoidCallback(() =>
				{
					// Closing records the new stats and empties the bar, so later frames fill it
					// from 0 to the new expScale.
					remember_status();
					Vector3 reset_scale = exp_meter.transform.localScale;
					reset_scale.x = 0f;
					exp_meter.transform.localScale = reset_scale;
					exp_meter_updatable = true;
				}));
			}
			return;
		}
		remember_status();
		Vector3 current_scale = exp_meter.transform.localScale;
		current_scale.x = unit.expScale;
		exp_meter.transform.localScale = current_scale;
	}

	public void remember_status()
	{
		cur_lv = unit.lv;
		cur_atk = unit.atk;
		cur_cooldown = unit.maxCoolDownCount;
	}

	/// <summary>
	/// deactivate mirrors this, so hidden buttons cannot be tapped.
	/// </summary>
	public void activate(GameObject g)
	{
		MenuMonoBehaviour.SetWidgetActive(g, true);
		Button button = MenuMonoBehaviour.AsButton(g);
		if (button != null)
		{
			button.touchEnabled = true;
		}
	}

	public void deactivate(GameObject g)
	{
		MenuMonoBehaviour.SetWidgetActive(g, false);
		Button button = MenuMonoBehaviour.AsButton(g);
		if (button != null)
		{
			button.touchEnabled = false;
		}
	}

	/// <summary>
	/// In replace mode a tap on the image selects this cell for replacement; otherwise it asks to
	/// use the skill.
	/// </summary>
	public void unit_click_handler()
	{
		if (is_replacing)
		{
			if (replaceClickHandler != null)
			{
				replaceClickHandler(this);
			}
		}
		else if (skillClickHandler != null)
		{
			skillClickHandler(this);
		}
	}

	/// <summary>
	/// Reports only while replace mode is on.
	/// </summary>
	public void replace_click_handler()
	{
		if (is_replacing && replaceClickHandler != null)
		{
			replaceClickHandler(this);
		}
	}
}
