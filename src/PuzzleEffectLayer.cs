/*
 * Turns queued puzzle events into on-screen effects and menus. Each frame, Update drains the
 * PuzzleEvent queue and dispatches on the event's "name" entry to a handler. The handler spawns
 * prefabs loaded in Start, starts tweens or presents overlays. Event positions arrive in puzzle
 * space and are mapped into this object's local space by puzzle_space_to_local_space before
 * anything is placed. Handlers share state across frames: is_exclusive pauses the queue while a
 * modal overlay is open, monster_damaged and monster_dead_state order the damage, heal and death
 * animations, and monster_dead_params carries one death through a chain of Invoke calls ending in
 * after_congratulations.
 */
using UnityEngine;
using System.Text;
using Boo.Lang;
using Boo.Lang.Runtime;
using FiveRocksUnity;

[System.Serializable]
public class PuzzleEffectLayer : MenuMonoBehaviour
{
	/// <summary>
	/// Prefab templates that Start fills once from Resources and that the effect spawners clone; no
	/// shown code reassigns them afterwards.
	/// </summary>
	protected GameObject broken_smoke_prefab;
	protected GameObject broken_piece_prefab;
	protected GameObject explosion_prefab;
	protected GameObject piece_particle_prefab;
	protected GameObject sword_particle_prefab;
	protected GameObject love_particle_prefab;
	protected GameObject score_display_prefab;
	protected GameObject piece_slime_prefab;
	protected GameObject unit_factor_prefab;
	protected GameObject attack_smoke_prefab;
	protected GameObject broken_monster_piece_prefab;
	protected GameObject broken_monster_smoke_prefab;
	protected GameObject lightning_smoke_prefab;
	protected GameObject lightning_arrow_prefab;
	protected GameObject thunderbolt_prefab;
	protected GameObject smoke_prefab;
	protected GameObject melt_prefab;
	protected GameObject thaw_prefab;
	protected GameObject heal_prefab;
	protected GameObject peacock_prefab;
	protected GameObject attention_finger_prefab;
	protected GameObject balloon_prefab;
	protected GameObject lightning_stack_prefab;
	protected GameObject lightning_delete_prefab;
	protected GameObject lightning_cancel_prefab;
	protected GameObject use_skill_confirm_prefab;
	protected GameObject use_skill_cancel_prefab;
	protected GameObject open_detail_prefab;
	protected GameObject open_god_list_prefab;
	protected GameObject achievement_prefab;

	/// <summary>
	/// While true, Update leaves queued events in PuzzleEvent untouched. Handlers that open a modal
	/// overlay set it, and that overlay's close handler clears it, so later events wait until the
	/// overlay is dismissed.
	/// </summary>
	protected bool is_exclusive = false;
	/// <summary>
	/// Slime size factor written by exp_added and monster_damage. Each later make_piece_slime call
	/// reads it and clamps it to 0..1.
	/// </summary>
	protected float piece_slime_scale = 1;

	/// <summary>
	/// Scene components found by name in Start. Each stays null if its object is absent, and most
	/// uses check for that.
	/// </summary>
	protected Header header;
	protected UnitLayer unit_layer;
	protected BottomUp bottom_up;
	/// <summary>
	/// Set by monster_damage and cleared by monster_heal or monster_dead. While it is set, heal and
	/// death wait 1.8 s so they play after the damage animation, which itself starts 0.8 s after
	/// the event.
	/// </summary>
	protected bool monster_damaged = false;
	/// <summary>
	/// 0 while the monster lives, 1 right after MonsterDead, and 2 once one more slime has been
	/// sent toward the monster. monster_new resets it to 0; in state 2
	/// broke_piece_with_monster_damage makes no slime.
	/// </summary>
	protected int monster_dead_state = 0;
	/// <summary>
	/// The MonsterDead event, kept from monster_dead until after_congratulations sets this to null.
	/// request_review can only mark it while it is non-null.
	/// </summary>
	protected Hash monster_dead_params;
	/// <summary>
	/// Tutorial pointer and hint balloon; one of each is tracked. The three-match, use-tap and
	/// use-stack hints return early while a balloon exists.
	/// </summary>
	protected GameObject finger;
	protected GameObject balloon;
	/// <summary>
	/// Balloons created by the last LostWarning; lost_warning_end shrinks and removes them
	/// together.
	/// </summary>
	protected List<GameObject> warning_balloons;
	/// <summary>
	/// Count of achievement banners currently on screen. It picks the next banner's slot and delay,
	/// and each banner's callback decrements it.
	/// </summary>
	protected int num_achievement_banners;

	public void Start()
	{
		// Resources.Load returns null for a path it cannot find, so a bad path only shows up later
		// when that prefab is instantiated.
		broken_smoke_prefab = (GameObject)Resources.Load("menu/prefab/BrokenSmoke");
		broken_piece_prefab = (GameObject)Resources.Load("menu/prefab/BrokenPiece");
		explosion_prefab = (GameObject)Resources.Load("menu/prefab/Explosion");
		piece_particle_prefab = (GameObject)Resources.Load("menu/prefab/PieceParticle");
		sword_particle_prefab = (GameObject)Resources.Load("menu/prefab/SwordParticle");
		love_particle_prefab = (GameObject)Resources.Load("menu/prefab/LoveParticle");
		score_display_prefab = (GameObject)Resources.Load("menu/prefab/ScoreDisplay");
		piece_slime_prefab = (GameObject)Resources.Load("menu/prefab/PieceSlime");
		unit_factor_prefab = (GameObject)Resources.Load("menu/prefab/UnitFactor");
		attack_smoke_prefab = (GameObject)Resources.Load("menu/prefab/AttackSmoke");
		broken_monster_piece_prefab = (GameObject)Resources.Load("menu/prefab/BrokenMonsterPiece");
		broken_monster_smoke_prefab = (GameObject)Resources.Load("menu/prefab/BrokenMonsterSmoke");
		lightning_smoke_prefab = (GameObject)Resources.Load("menu/prefab/LightningSmoke");
		lightning_arrow_prefab = (GameObject)Resources.Load("menu/prefab/LightningArrow");
		thunderbolt_prefab = (GameObject)Resources.Load("menu/prefab/Thunderbolt");
		smoke_prefab = (GameObject)Resources.Load("menu/prefab/Smoke");
		melt_prefab = (GameObject)Resources.Load("menu/prefab/Melt");
		thaw_prefab = (GameObject)Resources.Load("menu/prefab/Thaw");
		heal_prefab = (GameObject)Resources.Load("menu/prefab/Heal");
		peacock_prefab = (GameObject)Resources.Load("menu/prefab/Peacock");
		attention_finger_prefab = (GameObject)Resources.Load("menu/prefab/AttentionFinger");
		balloon_prefab = (GameObject)Resources.Load("menu/prefab/Balloon");
		lightning_stack_prefab = (GameObject)Resources.Load("menu/prefab/LightningStack");
		lightning_delete_prefab = (GameObject)Resources.Load("menu/prefab/LightningDelete");
		lightning_cancel_prefab = (GameObject)Resources.Load("menu/prefab/LightningCancel");
		use_skill_confirm_prefab = (GameObject)Resources.Load("menu/prefab/UseSkillConfirm");
		use_skill_cancel_prefab = (GameObject)Resources.Load("menu/prefab/UseSkillCancel");
		open_detail_prefab = (GameObject)Resources.Load("menu/prefab/OpenDetail");
		open_god_list_prefab = (GameObject)Resources.Load("menu/prefab/OpenGodList");
		achievement_prefab = (GameObject)Resources.Load("menu/prefab/Achievement");
		// Lookups by GameObject name; only the first object found with each name is used.
		GameObject header0 = GameObject.Find ("Header");
		if (header0 != null) {
			header = header0.GetComponent<Header>();
		}
		GameObject unit_layer0 = GameObject.Find("UnitLayer");
		if (unit_layer0 != null) {
			unit_layer = unit_layer0.GetComponent<UnitLayer>();
		}
		GameObject bottom_up0 = GameObject.Find("BottomUp");
		if (bottom_up0 != null) {
			bottom_up = bottom_up0.GetComponent<BottomUp>();
		}
	}
	
	public void Update()
	{
		Hash o;
		// Events are drained in a loop, so every queued event is handled in one frame unless a
		// handler sets is_exclusive. That stops the loop and leaves the rest for frames after the
		// overlay closes. Shift returning null also ends the loop.
		while (is_exclusive == false && (o = PuzzleEvent.Shift()) != null) {
			// The event name is written into the inherited name property and compared against each
			// known event. A name that matches none is dropped with no effect.
			this.name = (string)o["name"];
			if (this.name == "BrokePiece") {
				this.broke_piece(o);
			} else if (this.name == "Stacked") {
				this.stacked(o);
			} else if (this.name == "ExpAdded") {
				this.exp_added(o);
			} else if (this.name == "MonsterDamage") {
				this.monster_damage(o);
			} else if (this.name == "MonsterHeal") {
				this.monster_heal(o);
			} else if (this.name == "LostWarning") {
				this.lost_warning(o);
			} else if (this.name == "LostWarningEnd") {
				this.lost_warning_end(o);
			} else if (this.name == "TurnOver") {
				this.turn_over(o);
			} else if (this.name == "MonsterDead") {
				this.monster_dead(o);
			} else if (this.name == "RequestReview") {
				this.request_review(o);
			} else if (this.name == "MonsterNew") {
				this.monster_new(o);
			} else if (this.name == "BoxOpened") {
				this.box_opened(o);
			} else if (this.name == "SkillMenu") {
				this.skill_menu(o);
			} else if (this.name == "Skill") {
				this.skill(o);
			} else if (this.name == "LightningMenu") {
				this.lightning_menu(o);
			} else if (this.name == "Lightning") {
				this.lightning(o);
			} else if (this.name == "NoLightning") {
				this.no_lightning(o);
			} else if (this.name == "HighNumber") {
				this.high_number(o);
			} else if (this.name == "HighScore") {
				this.high_score(o);
			} else if (this.name == "PictureStory") {
				this.picture_story(o);
			} else if (this.name == "PictureCutin") {
				this.picture_cutin(o);
			} else if (this.name == "Reward") {
				this.reward(o);
			} else if (this.name == "AdReward") {
				this.ad_reward(o);
			} else if (this.name == "TapReward") {
				this.tap_reward(o);
			} else if (this.name == "FlashUpButton") {
				this.flash_bottom_up(o);
			} else if (this.name == "Achievement") {
				this.achievement(o);
			} else if (this.name == "Tutorial") {
				this.tutorial(o);
			} else if (this.name == "TutorialThreeMatch") {
				this.tutorial_three_match(o);
			} else if (this.name == "TutorialBomb") {
				this.tutorial_bomb(o);
			} else if (this.name == "TutorialUseTap") {
				this.tutorial_use_tap(o);
			} else if (this.name == "TutorialUseStack") {
				this.tutorial_use_stack(o);
			}
		}
	}
	
	/// <summary>
	/// Every broken piece gets smoke, and "explosion" mode adds an explosion. Each side effect
	/// named Stacked, ExpAdded or MonsterDamage then sends particles or a slime from the piece to
	/// the matching target; other side-effect names are ignored.
	/// </summary>
	public void broke_piece(Hash o) {
		this.make_broken_smoke(o);
		if (object.Equals(o["mode"], "explosion")) {
			this.make_explosion(o);
		}
		List<Hash> side_effects = o["side_effects"] as List<Hash>;
		if (side_effects != null) {
			foreach (Hash side_effect in side_effects) {
				this.name = (string)side_effect["name"];
				if (this.name == "Stacked") { this.broke_piece_with_stacked(o, side_effect); }
				if (this.name == "ExpAdded") { this.broke_piece_with_exp_added(o); }
				if (this.name == "MonsterDamage") { this.broke_piece_with_monster_damage(o); }
			}
		}
	}
	
	public void broke_piece_with_stacked(Hash o, Hash side_effect) {
		this.make_stacked_piece_particles(o, side_effect);
	}
	
	/// <summary>
	/// color_index is 1-based, so colour 1 goes to the EXP meter of unit cell 0. An out-of-range
	/// colour or a null unit_layer sends the slime to the fixed point (0, 60) instead. The target
	/// is passed as a function, so the meter position is computed when PieceSlime calls it rather
	/// than when the slime is made.
	/// </summary>
	public void broke_piece_with_exp_added(Hash o) {
		if (unit_layer != null) {
			int index = RuntimeServices.UnboxInt32(o["color_index"]) - 1;
			if (0 <= index && index < unit_layer.numCells) {
				this.make_piece_slime(o, () => {
					return exp_meter_position_of(index);
				}, false);
				return;
			}
		}
		this.make_piece_slime(o, () => {
			return new Vector3(0, 60, 0);
		}, false);
	}
	
	public void broke_piece_with_monster_damage(Hash o) {
		// Lets exactly one slime through after the monster dies (state 1 becomes 2), then none
		// until monster_new resets the state.
		if (monster_dead_state != 2) {
			if (monster_dead_state == 1) { monster_dead_state = 2; }
			this.make_piece_slime(o, () => {
				return monster_position();
			}, true);
		}
	}
	
	/// <summary>
	/// For a sword stack, the score gain is split among the units by attack and shown as sword
	/// particles flying from each unit to the stack position. Every stack, sword or not, then shows
	/// its "num" as a score label raised 90 above the usual score height.
	/// </summary>
	public void stacked(Hash o) {
		if (RuntimeServices.ToBool(o["is_sword"])) {
			float old_score = RuntimeServices.UnboxSingle(o["old_score"]);
			float score = RuntimeServices.UnboxSingle(o["score"]);
			// sword_score equals the gain times (atk - 1) / atk. With old_score 0, score 100 and
			// Player.atk 5: atk_score is 4 and sword_score is 80. A unit with atk 2 then gets
			// max(1, 80 * 2 / 4) = 40, so units share in proportion to their atk.
			float atk_score = Player.atk - 1;
			float sword_score = (score - old_score) / (atk_score + 1) * atk_score;
			var position = o["position"];
			CompilerGenerated.Vector3Provider destination = (() => {
				return this.puzzle_space_to_local_space((Vector3)position);
			});
			// Units that are null or have atk 0 spawn nothing.
			for (int i = 0; i < Player.units.Length; ++i) {
				Unit unit = Player.units[i];
				if (unit != null && unit.atk != 0) {
					long amount = (long)Mathf.Max(1, sword_score * (unit.atk / atk_score));
					float log_amount = Mathf.Log10(amount);
					int j = 0;
					float scale = 1F;
					// Spawns particles digit by digit, starting at the units digit. Digit k spawns
					// as many particles as its value, each 0.25 larger than those of the digit
					// before it. Only the top three or four digits pass the j >= log10 - 3 test, so large
					// amounts stay cheap. For amount = 12345 (log10 ≈ 4.09), only j = 2..4 pass,
					// giving 3 + 2 + 1 = 6 particles. For amount = 999 every digit passes.
					for (int k = 0; amount > 0; ++k) {
						if (j >= log_amount - 3) {
							for (int l = 0, m = (int)(amount % 10); l < m; ++l) {
								GameObject particle = (GameObject)Instantiate(this.sword_particle_prefab);
								particle.transform.parent = this.transform;
								// Particles start 70 above the unit image. k tells SwordParticle
								// which digit the particle belongs to; j and k always hold the
								// same value.
								particle.GetComponent<SwordParticle>().Initialize(k, this.unit_position_of(i) + new Vector3(0, 70, 0), destination, scale);
							}
						}
						amount /= 10;
						scale += 0.25F;
						j++;
					}
				}
			}
		}
		long num = RuntimeServices.UnboxInt64(o["num"]);
		this.display_score(num, I18NModule.Localize("stack"), (Vector3)o["position"], 90);
	}
	
	public void exp_added(Hash o) {
		// exp / 5000 becomes the slime scale, so exp 2500 gives 0.5. make_piece_slime turns that
		// into 0.6 + 0.4 * 0.5 = 0.8. Values above 5000 are clamped there to full size.
		long exp = RuntimeServices.UnboxInt64(o["exp"]);
		double scale = (((double)exp) / 50.0) / 100.0;
		piece_slime_scale = (float)scale;
		this.display_score(exp, I18NModule.Localize("exp"), (Vector3)o["position"], 0);
		SoundEffector.Play("unit_exp_add");
	}
	
	public void monster_damage(Hash o) {
		long damage = RuntimeServices.UnboxInt64(o["damage"]);
		// damage / 10000 feeds the same slime scale, so damage 5000 gives 0.5. The header gets hp
		// and has_heal now, before the delayed animation runs.
		double scale = (((double)damage) / 100.0) / 100.0;
		piece_slime_scale = (float)scale;
		this.display_score(damage, I18NModule.Localize("damage"), (Vector3)o["position"], 0);
		if (header != null) {
			header.damagedHp = RuntimeServices.UnboxInt64(o["hp"]);
			header.damageWillHeal = RuntimeServices.UnboxBoolean(o["has_heal"]);
		}
		monster_damaged = true;
		// The smoke and header animation run 0.8 s later. Invoke looks the method up by name, so
		// renaming delayed_monster_damage silently stops the call; the same holds for every Invoke
		// in this class.
		Invoke("delayed_monster_damage", 0.8F);
	}
	
	public void delayed_monster_damage() {
		this.make_attack_smoke(2);
		this.make_monster_smoke(1);
		if (header != null) {
			header.MonsterDamage();
		}
	}
	
	public void monster_heal(Hash o) {
		// After a recent hit, the heal waits 1.8 s so it follows the damage animation scheduled at
		// 0.8 s; otherwise it runs at once. Either way the damaged flag is consumed.
		if (monster_damaged) {
			Invoke("delayed_monster_heal", 1.8f);
		} else {
			this.delayed_monster_heal();
		}
		monster_damaged = false;
	}
	
	public void delayed_monster_heal() {
		if (header != null) {
			header.MonsterHeal();
		}
	}
	
	/// <summary>
	/// Each piece in "pieces" gets a warning balloon 50 above it. The balloon's x is clamped to
	/// ±100, and its arrow is shifted by the clamped-away distance so it still points at the piece.
	/// </summary>
	public void lost_warning(Hash o) {
		this.warning_balloons = new List<GameObject>();
		List pieces = o["pieces"] as List;
		foreach (Piece piece in pieces) {
			Vector3 p = piece.piecePosition;
			p = puzzle_space_to_local_space(p);
			p += new Vector3(0, 50, 0);
			float x = p.x;
			p.x = Mathf.Clamp(p.x, -100, 100);
			GameObject b = (GameObject)Instantiate(balloon_prefab);
			b.transform.parent = this.transform;
			b.transform.localPosition = p;
			b.transform.localScale = Vector3.zero;
			// Each later balloon is drawn 3 depth steps above the one before, so overlapping
			// balloons stack in creation order.
			AdjustDepth(b, 3 * this.warning_balloons.Count);
			b.AddComponent<WarningBalloon>();
			// The arrow offset equals the amount clamped away. A piece at x = 160 puts the balloon
			// at 100, the arrow at 60 and the shadow arrow at 56.
			float lx = (x - p.x);
			GetChild(b, "Arrow").transform.localPosition = new Vector3(lx, GetChild(b, "Arrow").transform.localPosition.y, GetChild(b, "Arrow").transform.localPosition.z);
			float slx = (x - p.x - 4);
			GetChild(b, "ShadowArrow").transform.localPosition = new Vector3(slx, GetChild(b, "ShadowArrow").transform.localPosition.y, GetChild(b, "ShadowArrow").transform.localPosition.z);
			GetChild(b, "Background").GetComponent<UIWidget>().alpha = 0.5F;
			GetChild(b, "Arrow").GetComponent<UIWidget>().alpha = 0.5F;
			GetChild(b, "Label").GetComponent<UILabel>().color = MenuMonoBehaviour.RGB(0x032F55);
			EaseOutBack(TweenS(b, 0.4F, 1));
			this.warning_balloons.Add(b);
		}
	}
	
	public void lost_warning_end(Hash o) {
		if (this.warning_balloons != null) {
			foreach (GameObject balloon in this.warning_balloons) {
				this.remove_warning_balloon(balloon);
			}
			this.warning_balloons = null;
		}
	}
	
	/// <summary>
	/// Shrinks the balloon to zero over 0.3 s, then destroys it.
	/// </summary>
	public void remove_warning_balloon(GameObject g) {
		AnimateAndThen(EaseInBack(TweenS(g, 0.3F, 0)), true, () => Destroy(g));
	}
	
	/// <summary>
	/// A turn ending plays the heal step, with the same delay rule as MonsterHeal.
	/// </summary>
	public void turn_over(Hash o) {
		this.monster_heal(o);
	}
	
	/// <summary>
	/// Starts the death sequence: pauses play and keeps the event for later steps. It then runs
	/// delayed_monster_dead at once, or 1.8 s later if a hit is still animating, and logs a stage
	/// clear. If the local user is signed in and the monster has a leaderboard, it reports
	/// totalTurn + 1; the report's result is ignored.
	/// </summary>
	public void monster_dead(Hash o) {
		Player.isPausing = true;
		Monster monster = o["monster"] as Monster;
		monster_dead_params = o;
		if (monster_damaged) {
			Invoke("delayed_monster_dead", 1.8F);
		} else {
			this.delayed_monster_dead();
		}
		// State 1 lets one more slime reach the monster; see broke_piece_with_monster_damage.
		monster_dead_state = 1;
		monster_damaged = false;
		SendPlayLog("stage clear");
		if (monster.leaderBoardId != null && Social.localUser.authenticated) {
			Social.ReportScore(monster.totalTurn + 1, monster.leaderBoardId, (bool s) => {});
		}
	}
	
	/// <summary>
	/// Shatters the monster into roughly 80 to 120 pieces scattered in an ellipse around it. Angles
	/// cover a full turn, distances run 0 to 111 (24 * 4.625), and y is squashed by 0.8. Each piece
	/// gets the monster's name, which is stored in this object's name first. Congratulations follow
	/// 1 s later.
	/// </summary>
	public void delayed_monster_dead() {
		if (header != null) {
			header.MonsterDead(monster_dead_params);
		}
		Monster monster = monster_dead_params["monster"] as Monster;
		this.name = monster.name;
		for (int i = 0, n = (int)UnityEngine.Random.Range(80F, 120F); i < n; ++i) {
			float angle = UnityEngine.Random.Range(0, 360 * Mathf.Deg2Rad);
			float min = 0;
			float max = 24 * 4.625F;
			float distance = UnityEngine.Random.Range(min, max);
			float x = distance * Mathf.Cos(angle);
			float y = distance * Mathf.Sin(angle) * 0.8F;
			Vector3 p = monster_position() + new Vector3(x, y, 0);
			GameObject piece = (GameObject)Instantiate(this.broken_monster_piece_prefab);
			piece.transform.parent = transform;
			piece.GetComponent<BrokenMonsterPiece>().Initialize(p, name);
		}
		this.make_monster_smoke(2);
		Player.isPausing = true;
		Invoke("congratulations", 1);
	}
	
	/// <summary>
	/// Unpauses and presents the congratulations overlay with the stage number and monster. Closing
	/// it pauses again and schedules after_congratulations 0.05 s later.
	/// </summary>
	public void congratulations() {
		Monster monster = monster_dead_params["monster"] as Monster;
		int stage = RuntimeServices.UnboxInt32(monster_dead_params["stage"]);
		Player.isPausing = false;
		PresentPuzzleOverlay<PuzzleCongratulationsOverlay>(CompilerGenerated.CongratulationsOverlayAdapter.Adapt(new CompilerGenerated.CongratulationsCallback(o => {
			return o.StageNumber(stage).Monster(monster);
		}))).closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
			Player.isPausing = true;
			Invoke("after_congratulations", 0.05F);
		}));
	}
	
	/// <summary>
	/// If the death carried an item "result", the item is granted at (0, -50), and a pending review
	/// is scheduled for when that item's overlay closes. Without a result, a pending review is
	/// shown at once. The params are cleared at the end, which closes the window in which
	/// request_review can mark them.
	/// </summary>
	public void after_congratulations() {
		Player.isPausing = false;
		bool review = RuntimeServices.ToBool(monster_dead_params["review"]);
		Hash result;
		if ((result = monster_dead_params["result"] as Hash) != null) {
			this.acquire_item(new Vector3(0, -50, 0), false, result, () => {
				if (review) {
					Invoke("present_review", 0.05F);
				}
			});
		} else if (review) {
			this.present_review();
		}
		monster_dead_params = null;
	}
	
	public void request_review(Hash o) {
		if (monster_dead_params != null) {
			monster_dead_params["review"] = true;
		}
	}
	
	/// <summary>
	/// Blocks the event queue until the review overlay closes.
	/// </summary>
	public void present_review() {
		is_exclusive = true;
		PresentOverlay<ReviewOverlay>().closeHandler = CompilerGenerated.OverlayCloseAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
			is_exclusive = false;
		}));
	}
	
	/// <summary>
	/// A new monster resets the death state so slimes reach the monster again, then stage progress
	/// is reported.
	/// </summary>
	public void monster_new(Hash o) {
		if (header != null) {
			header.MonsterNew(o);
		}
		monster_dead_state = 0;
		report_stage_progress();
	}
	
	/// <summary>
	/// Reports only when stage is above 0 and the user is signed in. A failed report retries every
	/// 2 s via Invoke until one succeeds.
	/// </summary>
	public void report_stage_progress() {
		if (0 < Player.stage && Social.localUser.authenticated) {
			string key = "LEADERBOARD_STAGE_ID";
			Social.ReportScore(Player.stage, key, (bool s) => {
				if (s == false) {
					Invoke("report_stage_progress", 2);
				}
			});
		}
	}
	
	/// <summary>
	/// Only events that carry a "result" grant an item; the position arrives in puzzle space.
	/// </summary>
	public void box_opened(Hash o) {
		Hash result;
		if ((result = o["result"] as Hash) != null) {
			this.acquire_item((Vector3)o["position"], true, result, null);
		}
	}
	
	/// <summary>
	/// Dispatches on result["item"]. "unit" and "weapon" present an overlay that animates from p
	/// and runs callback on close when one is given. "helm" shows the name as a score label and
	/// takes no callback, and any other value does nothing. is_puzzle_space says whether p still
	/// needs mapping to local space.
	/// </summary>
	public void acquire_item(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidCallback callback) {
		string type = result["item"] as string;
		if (type == "unit") {
			this.acquire_new_unit(p, is_puzzle_space, result, callback);
		} else if (type == "helm") {
			this.acquire_helm(p, result);
		} else if (type == "weapon") {
			this.acquire_weapon(p, is_puzzle_space, result, callback);
		}
	}
		
	public void acquire_new_unit(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidCallback callback) {
		if (is_puzzle_space) {
			p = this.puzzle_space_to_local_space(p);
		}
		string name = (string)result["name"];
		UnitMaster master = new UnitMaster(name);
		// The overlay is set up by a function that receives it and sets the unit master and the
		// point the overlay animates from.
		PuzzleNewUnitOverlay o = PresentPuzzleOverlay<PuzzleNewUnitOverlay>(CompilerGenerated.NewUnitOverlayAdapter.Adapt(new CompilerGenerated.NewUnitCallback(to => {
			return to.Master(master).FirstPosition(p);
		})));
		if (callback != null) {
			o.closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(callback);
		}
	}
	
	/// <summary>
	/// display_score treats p as a puzzle-space point and maps it itself, so helms take no
	/// is_puzzle_space flag.
	/// </summary>
	public void acquire_helm(Vector3 p, Hash result) {
		this.display_score(1, result["name"] as string, p, 0);
	}
	
	public void acquire_weapon(Vector3 p, bool is_puzzle_space, Hash result, CompilerGenerated.VoidCallback callback) {
		if (is_puzzle_space) {
			p = this.puzzle_space_to_local_space(p);
		}
		string unit = (string)result["unit"];
		UnitMaster master = new UnitMaster(unit);
		string name = result["name"] as string;
		int grade = RuntimeServices.UnboxInt32(result["grade"]);
		// Like the unit overlay, but it also carries the weapon's name and grade and the master of
		// the unit named in result["unit"].
		PuzzleNewWeaponOverlay o = PresentPuzzleOverlay<PuzzleNewWeaponOverlay>(CompilerGenerated.NewWeaponOverlayAdapter.Adapt(new CompilerGenerated.NewWeaponCallback(to => {
			return to.WeaponName(name).WeaponGrade(grade).Master(master).FirstPosition(p);
		})));
		if (callback != null) {
			o.closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(callback);
		}
	}
	
	/// <summary>
	/// Opens the menu for the tapped unit slot: a full-screen cancel layer at the origin, plus
	/// buttons stacked above the unit image. The buttons sit at +180 (use skill), +90 (detail), +15
	/// (god list) and -60 (cancel), all growing from zero scale. The use-skill button appears only
	/// when the unit, UnitSkill and the puzzle controller all allow a skill.
	/// </summary>
	public void skill_menu(Hash o) {
		Unit unit = o["unit"] as Unit;
		GameObject cancel = (GameObject)Instantiate(lightning_cancel_prefab);
		cancel.transform.parent = this.transform;
		cancel.transform.localPosition = Vector3.zero;
		cancel.transform.localScale = Vector3.one;
		int index = RuntimeServices.UnboxInt32(o["slot"]);
		Vector3 p = unit_position_of(index);
		GameObject confirm = null;
		if (unit.canUseSkill && UnitSkill.IsActive(unit) && GetPuzzleController().canUseSkill) {
			confirm = (GameObject)Instantiate(use_skill_confirm_prefab);
			confirm.transform.parent = this.transform;
			confirm.transform.localPosition = p + new Vector3(0, 180, 0);
			confirm.transform.localScale = Vector3.zero;
			UseSkillConfirm confirmComponent = confirm.GetComponent<UseSkillConfirm>();
			confirmComponent.Lightning(RuntimeServices.UnboxInt32(o["lightning"]));
		}
		GameObject detail = (GameObject)Instantiate(open_detail_prefab);
		detail.transform.parent = this.transform;
		detail.transform.localPosition = p + new Vector3(0, 90, 0);
		detail.transform.localScale = Vector3.zero;
		GetChild(detail, "Label").GetComponent<UILabel>().text = I18NModule.Localize("Detail");
		GameObject godList = (GameObject)Instantiate(open_god_list_prefab);
		godList.transform.parent = this.transform;
		godList.transform.localPosition = p + new Vector3(0, 15, 0);
		godList.transform.localScale = Vector3.zero;
		GetChild(godList, "Label").GetComponent<UILabel>().text = I18NModule.Localize("God List");
		GameObject cancelUse = (GameObject)Instantiate(use_skill_cancel_prefab);
		cancelUse.transform.parent = this.transform;
		cancelUse.transform.localPosition = p + new Vector3(0, -60, 0);
		cancelUse.transform.localScale = Vector3.zero;
		if (confirm) {
			EaseOutBack(TweenS(confirm, 0.25F, 1));
		}
		EaseOutBack(TweenS(detail, 0.25F, 1));
		EaseOutBack(TweenS(godList, 0.25F, 1));
		EaseOutBack(TweenS(cancelUse, 0.25F, 1));
		// doClose clears every click handler before the 0.2 s shrink, so a second tap cannot run
		// an action twice. It destroys the cancel layer at once and runs f only when the cancel
		// button's shrink finishes.
		CompilerGenerated.ReplaceActionHandler doClose = (CompilerGenerated.VoidCallback f) => {
			UnityEngine.Object.Destroy(cancel);
			if (confirm) { AsButton(confirm).clickHandler = null; }
			AsButton(detail).clickHandler = null;
			AsButton(godList).clickHandler = null;
			AsButton(cancelUse).clickHandler = null;
			if (confirm) {
				AnimateAndThen(EaseInBack(TweenS(confirm, 0.2F, 0)), true, () => {
					UnityEngine.Object.Destroy(confirm);
				});
			}
			AnimateAndThen(EaseInBack(TweenS(detail, 0.2F, 0)), true, () => {
				UnityEngine.Object.Destroy(detail);
			});
			AnimateAndThen(EaseInBack(TweenS(godList, 0.2F, 0)), true, () => {
				UnityEngine.Object.Destroy(godList);
			});
			AnimateAndThen(EaseInBack(TweenS(cancelUse, 0.2F, 0)), true, () => {
				f();
				UnityEngine.Object.Destroy(cancelUse);
			});
		};
		// Checked at tap time, not when the menu opened. If totalLightning is below the skill
		// cost, the menu closes with no action and no_lightning runs.
		System.Func<bool> okToUse = () => {
			if (Player.totalLightning < unit.master.skillCost) {
				doClose(() => {});
				no_lightning(o);
				return false;
			}
			return true;
		};
		if (confirm) {
			// Uses the skill after the menu has closed and tells the unit layer which slot fired.
			// An analytics event is sent only for skills with a positive cost.
			AsButton(confirm).clickHandler = () => {
				if (okToUse()) {
					doClose(() => {
						SoundEffector.Play("g_skill_use");
						UnitSkill.Use(unit);
						if (unit_layer != null) {
							unit_layer.NotifyUnitInvokedSkill(index);
						}
						if (unit.master.skillCost > 0) {
							FiveRocks.TrackEvent("Lightning", "Skill", unit.master.name, null, unit.master.skillCost);
						}
					});
				}
			};
		}
		AsButton(detail).clickHandler = () => {
			// o["info"] is a callback supplied with the event; it runs only after the menu has
			// closed.
			doClose(() => {
				(o["info"] as CompilerGenerated.VoidCallback)();
			});
		};
		AsButton(godList).clickHandler = () => {
			doClose(() => {
				PresentOverlay<UnitListOverlay>();
			});
		};
		AsButton(cancelUse).clickHandler = () => {
			doClose(() => {});
		};
		AsButton(cancel).clickHandler = () => {
			doClose(() => {});
		};
	}
	
	/// <summary>
	/// Effects apply in the order listed in "effects", and unknown names are skipped. If unit_layer
	/// is null or does not contain the unit, p stays at zero and index at -1; skill_love_bomb uses
	/// -1 to skip its notification.
	/// </summary>
	public void skill(Hash o) {
		Vector3 p = Vector3.zero;
		int index = -1;
		if (unit_layer != null) {
			index = unit_layer.indexOf(o["unit"] as Unit);
			if (index >= 0) {
				// 68 above the unit image is where skill bolts start and heal effects appear.
				p = unit_position_of(index) + new Vector3(0, 68, 0);
			}
		}
		foreach (string type in (o["effects"] as List)) {
			if (type == "affect") {
				skill_affect(p, o);
			} else if (type == "change") {
				skill_change(o);
			} else if (type == "delete") {
				skill_delete(o);
			} else if (type == "delete_2") {
				skill_delete2(o);
			} else if (type == "delete_3") {
				skill_delete3(o);
			} else if (type == "love_bomb") {
				this.skill_love_bomb(p, index, o);
			} else if (type == "cool_down") {
				this.skill_cool_down(o);
			}
		}
	}
	
	/// <summary>
	/// One thunderbolt per affected piece, from the unit to the piece, each starting after 0.3 s.
	/// </summary>
	public void skill_affect(Vector3 p, Hash o) {
		foreach (Piece piece in (o["pieces"] as List)) {
			Vector3 t = piece.piecePosition;
			t = puzzle_space_to_local_space(t);
			skill_thunderbolt(p, t, 0.3F);
		}
	}
	
	public void skill_change(Hash o) {
		// Only the unit named "hera" adds peacock sprites on top of the smoke.
		bool peacock = (o["unit"] as Unit).name == "hera";
		foreach (Piece piece in (o["pieces"] as List)) {
			this.skill_change_smoke(piece);
			if (peacock) {
				this.skill_change_peacock(piece);
			}
		}
	}
	
	/// <summary>
	/// The smoke starts hidden. TweenR to 0 is used for its completion callbacks: a 0.1 s wait, an
	/// animation reset, then 0.27 s more before the sprite is made visible and reset again.
	/// </summary>
	public void skill_change_smoke(Piece piece) {
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		GameObject g = (GameObject)Instantiate(smoke_prefab);
		g.transform.parent = transform;
		g.transform.localPosition = p;
		g.transform.localScale = Vector3.one;
		UIWidget w = g.GetComponent<UIWidget>();
		w.alpha = 0;
		UISpriteAnimation animation = g.GetComponent<UISpriteAnimation>();
		CompilerGenerated.VoidCallback done = () => {
			w.alpha = 1;
			animation.Reset();
		};
		CompilerGenerated.VoidCallback show = () => {
			animation.Reset();
			AnimateAndThen(TweenR(g, 0.27F, 0), true, done);
		};
		AnimateAndThen(TweenR(g, 0.1F, 0), true, show);
	}
	
	public void skill_change_peacock(Piece piece) {
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		// About 3 to 6 peacocks, from the float range cast to int, scattered over the upper
		// half-disc of radius 70 around the piece. Each gets a random scale from 0.5 to 1.
		for (int i = 0, n = (int)UnityEngine.Random.Range(3F, 6F); i < n; ++i) {
			float angle = UnityEngine.Random.Range(0, Mathf.PI);
			float distance = UnityEngine.Random.Range(0, 70F);
			float x = distance * Mathf.Cos(angle);
			float y = distance * Mathf.Sin(angle);
			Vector3 q = p + new Vector3(x, y, 0);
			GameObject g = (GameObject)Instantiate(peacock_prefab);
			g.transform.parent = transform;
			g.transform.localPosition = q;
			g.GetComponent<Peacock>().scale = UnityEngine.Random.Range(0.5f, 1);
		}
	}
	
	public void skill_delete(Hash o) {
		foreach (Piece piece in (o["pieces"] as List)) {
			this.skill_delete_melt(piece);
		}
	}
	
	public void skill_delete_melt(Piece piece) {
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		GameObject g = (GameObject)Instantiate(melt_prefab);
		g.transform.parent = transform;
		g.transform.localPosition = p;
		g.transform.localScale = Vector3.one;
		UIWidget w = g.GetComponent<UIWidget>();
		w.alpha = 0;
		UISpriteAnimation animation = g.GetComponent<UISpriteAnimation>();
		CompilerGenerated.VoidCallback done = () => {
			w.alpha = 1;
			animation.Reset();
		};
		// A random extra 0 to 0.2 s staggers the pieces so they do not all melt at the same
		// instant.
		AnimateAndThen(TweenR(g, 0.37F + UnityEngine.Random.Range(0, 0.2F), 0), true, done);
	}
	
	public void skill_delete2(Hash o) {
		foreach (Piece piece in (o["pieces"] as List)) {
			this.skill_delete_thaw(piece);
		}
	}
	
	public void skill_delete_thaw(Piece piece) {
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		GameObject g = (GameObject)Instantiate(thaw_prefab);
		g.transform.parent = transform;
		g.transform.localPosition = p;
		g.transform.localScale = Vector3.one;
		UIWidget w = g.GetComponent<UIWidget>();
		w.alpha = 0;
		UISpriteAnimation animation = g.GetComponent<UISpriteAnimation>();
		CompilerGenerated.VoidCallback done = () => {
			w.alpha = 1;
			animation.Reset();
		};
		AnimateAndThen(TweenR(g, 0.37F + UnityEngine.Random.Range(0, 0.2F), 0), true, done);
	}
	
	public void skill_delete3(Hash o) {
		foreach (Piece piece in (o["pieces"] as List)) {
			this.skill_delete_bomb(piece);
		}
	}
	
	/// <summary>
	/// Same sequence as skill_change_smoke, but with the explosion sprite and a random first wait
	/// of 0.1 to 0.3 s.
	/// </summary>
	public void skill_delete_bomb(Piece piece) {
		Vector3 p = piece.piecePosition;
		p = puzzle_space_to_local_space(p);
		GameObject g = (GameObject)Instantiate(explosion_prefab);
		g.transform.parent = transform;
		g.transform.localPosition = p;
		g.transform.localScale = Vector3.one;
		UIWidget w = g.GetComponent<UIWidget>();
		w.alpha = 0;
		UISpriteAnimation animation = g.GetComponent<UISpriteAnimation>();
		CompilerGenerated.VoidCallback done = () => {
			w.alpha = 1;
			animation.Reset();
		};
		CompilerGenerated.VoidCallback show = () => {
			animation.Reset();
			AnimateAndThen(TweenR(g, 0.27F, 0), true, done);
		};
		AnimateAndThen(TweenR(g, 0.1F + UnityEngine.Random.Range(0, 0.2F), 0), true, show);
	}
	
	/// <summary>
	/// The reverse of skill_affect: bolts go from each piece to the unit with no delay. One love
	/// particle per piece then flies from 70 above the unit to the event's position. The unit layer
	/// is notified with false, unlike the skill-menu path.
	/// </summary>
	public void skill_love_bomb(Vector3 to, int index, Hash o) {
		List pieces = o["pieces"] as List;
		foreach (Piece piece in pieces) {
			Vector3 t = piece.piecePosition;
			t = puzzle_space_to_local_space(t);
			this.skill_thunderbolt(t, to, 0);
		}
		Vector3 position = (Vector3)o["position"];
		CompilerGenerated.Vector3Provider to0 = (() => {
			return puzzle_space_to_local_space(position);
		});
		for (int i = 0, n = pieces.Count; i < n; ++i) {
			GameObject particle = (GameObject)Instantiate(love_particle_prefab);
			particle.transform.parent = transform;
			particle.GetComponent<LoveParticle>().Initialize(i, to + new Vector3(0, 70, 0), to0, 0.45F);
		}
		if (unit_layer != null && index >= 0) {
			unit_layer.NotifyUnitInvokedSkill(index, false);
		}
	}
	
	/// <summary>
	/// Each listed unit found in unit_layer gets a heal effect 68 above its image; units not found
	/// are skipped.
	/// </summary>
	public void skill_cool_down(Hash o) {
		foreach (Unit unit in (o["units"] as List)) {
			if (unit_layer != null) {
				int i = unit_layer.indexOf(unit);
				if (i >= 0) {
					Vector3 p = unit_position_of(i) + new Vector3(0, 68, 0);
					this.skill_cool_down_heal(p);
				}
			}
		}
	}
	
	public void skill_cool_down_heal(Vector3 p) {
		GameObject g = (GameObject)Instantiate(heal_prefab);
		g.transform.parent = transform;
		g.transform.localPosition = p;
		g.transform.localScale = Vector3.one;
		UIWidget w = g.GetComponent<UIWidget>();
		w.alpha = 0;
		UISpriteAnimation animation = g.GetComponent<UISpriteAnimation>();
		CompilerGenerated.VoidCallback done = () => {
			w.alpha = 1;
			animation.Reset();
		};
		AnimateAndThen(TweenR(g, 0.3F, 0), true, done);
	}
	
	public void skill_thunderbolt(Vector3 p, Vector3 to, float delay) {
		GameObject thunderbolt = (GameObject)Instantiate(thunderbolt_prefab);
		thunderbolt.transform.parent = this.transform;
		thunderbolt.GetComponent<Thunderbolt>().Initialize(p, to, delay);
	}
	
	/// <summary>
	/// Opens the lightning menu at the tapped piece: a full-screen cancel layer, a destroy/open
	/// button 60 above the piece and a cancel button 60 below, with x clamped to ±200. The button
	/// reads Open when the target is a box.
	/// </summary>
	public void lightning_menu(Hash o) {
		GameObject cancelUse = (GameObject)Instantiate(lightning_cancel_prefab);
		cancelUse.transform.parent = this.transform;
		cancelUse.transform.localPosition = Vector3.zero;
		cancelUse.transform.localScale = Vector3.one;
		Vector3 p = (Vector3)o["position"];
		p = puzzle_space_to_local_space(p);
		p.x = Mathf.Clamp(p.x, -200, 200);
		GameObject destructButton = (GameObject)Instantiate(lightning_delete_prefab);
		destructButton.transform.parent = this.transform;
		destructButton.transform.localPosition = p + new Vector3(0, 60, 0);
		destructButton.transform.localScale = Vector3.zero;
		GetChild(destructButton, "Label").GetComponent<UILabel>().text = RuntimeServices.ToBool(o["is_box"]) ? I18NModule.Localize("Open") : I18NModule.Localize("Destroy");
		GameObject cancelButton = (GameObject)Instantiate(use_skill_cancel_prefab);
		cancelButton.transform.parent = this.transform;
		cancelButton.transform.localPosition = p + new Vector3(0, -60, 0);
		cancelButton.transform.localScale = Vector3.zero;
		EaseOutBack(TweenS(destructButton, 0.25F, 1));
		EaseOutBack(TweenS(cancelButton, 0.25F, 1));
		// Fixed cost of one lightning per shot.
		int cost = 1;
		// close reports the outcome to PuzzleEvent.ShotLightning as "damage" or "cancel". It
		// clears both button handlers before they shrink, so a second tap on them does nothing,
		// and it destroys the cancel layer at once.
		CompilerGenerated.ErrorHandler close = (string type) => {
			PuzzleEvent.ShotLightning(type);
			Destroy(cancelUse);
			AsButton(destructButton).clickHandler = null;
			AsButton(cancelButton).clickHandler = null;
			AnimateAndThen(EaseInBack(TweenS(destructButton, 0.2F, 0)), true, () => {
				Destroy(destructButton);
			});
			AnimateAndThen(EaseInBack(TweenS(cancelButton, 0.2F, 0)), true, () => {
				Destroy(cancelButton);
			});
		};
		// If lightning has run out by the time the button is tapped, the menu closes as a cancel
		// and no_lightning runs.
		System.Func<bool> canUse = () => {
			if (Player.totalLightning < cost) {
				close("cancel");
				no_lightning(o);
				return false;
			}
			return true;
		};
		AsButton(cancelUse).clickHandler = () => {
			close("cancel");
		};
		AsButton(destructButton).clickHandler = () => {
			if (canUse()) {
				close("damage");
				FiveRocks.TrackEvent("Lightning", "LTDelete", null, null, 1);
			}
		};
		AsButton(cancelButton).clickHandler = () => {
			close("cancel");
		};
	}
	
	/// <summary>
	/// Animates a lightning arrow from the lightning stock to the target. n is the zero-based stock
	/// slot, so lightning 3 starts at x = -294 + 24 * 2 = -246. A count of 0 or less starts at
	/// (-120, -545).
	/// </summary>
	public void lightning(Hash o) {
		int n = RuntimeServices.UnboxInt32(o["lightning"]) - 1;
		Vector3 p = n < 0 ? new Vector3(-120, -545, 0) : new Vector3(-294 + 24 * n, -545, 0);
		Vector3 q = (Vector3)o["position"];
		q = puzzle_space_to_local_space(q);
		// The angle is converted to degrees and turned back by 90 so the arrow sprite, which points
		// up, faces the target.
		float r = (Mathf.Atan2(q.y - p.y, q.x - p.x) / Mathf.PI * 180) - 90;
		GameObject rocket = (GameObject)Instantiate(lightning_arrow_prefab);
		rocket.transform.parent = transform;
		rocket.transform.localPosition = p + new Vector3(0, 60, 0);
		rocket.transform.localScale = Vector3.zero;
		rocket.transform.localRotation = Quaternion.Euler(0, 0, r);
		CompilerGenerated.VoidCallback alert = () => {
			if (!RuntimeServices.ToBool(o["is_box"])) {
				this.make_explosion(o);
			}
		};
		// Scale chain: pop in over 0.1 s, stretch to 1.4 tall, squash to 0.4, settle at 1, then
		// fade and shrink away. alert fires an explosion at the target unless the target is a box.
		AnimateAndThen(EaseInCubic(TweenS(rocket, 0.1F, 1)), true, () => {
			AnimateAndThen(EaseInExpo(TweenSY(rocket, 0.2F, 1.4F)), true, () => {
				AnimateAndThen(EaseOutCubic(Delay(TweenSY(rocket, 0.08F, 0.4F), 0.1F)), true, () => {
					AnimateAndThen(EaseOutCubic(TweenSY(rocket, 0.12F, 1)), true, () => {
						AnimateAndThen(Delay(TweenA(rocket, 0.15F, 1), 0.05F), true, alert);
						AnimateAndThen(EaseInBack(Delay(TweenS(rocket, 0.3F, 0), 0.05F)), true, () => Destroy(rocket));
					});
				});
			});
		});
		// Runs alongside the scale chain: the arrow flies to the target in 0.4 s and leaves smoke
		// and 12 broken pieces there. It then wobbles its rotation back and forth before easing to
		// its aim angle.
		AnimateAndThen(EaseInBack(TweenP(rocket, 0.4F, q.x, q.y)), true, () => {
			this.make_broken_smoke(o);
			this.make_lightning_broken_piece(o);
			AnimateAndThen(EaseOutCubic(TweenR(rocket, 0.05F, r - UnityEngine.Random.Range(32F, 48F))), true, () => {
				AnimateAndThen(EaseOutCubic(TweenR(rocket, 0.1F, r + UnityEngine.Random.Range(24F, 32F))), true, () => {
					EaseOutElastic(TweenR(rocket, 0.6F, r));
				});
			});
		});
		// Launch smoke goes at the stock slot, 60 below where the arrow first appears.
		this.make_lightning_smoke(p, o);
	}
	
	/// <summary>
	/// Hands off to Player.callAndroid with fixed arguments; no state in this class changes.
	/// </summary>
	public void no_lightning(Hash o) {
		Player.callAndroid("startPaySDK", "startpay");
	}
	
	public void high_number(Hash o) {
		this.report_high_number();
	}
	
	/// <summary>
	/// Reports highNumber when signed in, retrying every 2 s on failure.
	/// </summary>
	public void report_high_number() {
		if (Social.localUser.authenticated) {
			string key = "LEADERBOARD_HIGH_NUMBER_ID";
			Social.ReportScore(Player.highNumber, key, (bool s) => {
				if (s == false) {
					Invoke("report_high_number", 2);
				}
			});
		}
	}
	
	public void high_score(Hash o) {
		this.report_high_score();
		if (header != null) {
			header.HighScore();
		}
	}
	
	/// <summary>
	/// Same retry rule as report_high_number; on success, HighScoreTitle is told to reload 5 s
	/// later.
	/// </summary>
	public void report_high_score() {
		if (Social.localUser.authenticated) {
			string key = "LEADERBOARD_HIGH_SCORE_ID";
			Social.ReportScore((long)Player.highScore, key, (bool s) => {
				if (s == true) {
					Invoke("request_high_score_title_reloading", 5);
				}
				if (s == false) {
					Invoke("report_high_score", 2);
				}
			});
		}
	}
	
	public void request_high_score_title_reloading() {
		HighScoreTitle.needsReload = true;
	}
	
	public void picture_story(Hash o) {
		this.present_story(o, I18NModule.Localize("HOW TO PLAY"));
	}
	
	public void picture_cutin(Hash o) {
		this.present_story(o, I18NModule.Localize("CAUTION!"));
	}
	
	public void present_story(Hash o, string title) {
		this.present_story(o["images"] as List, title);
	}
	
	/// <summary>
	/// Blocks the event queue while the story overlay is open; closing it also clears
	/// Player.isStoryMode.
	/// </summary>
	public void present_story(List images, string title) {
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleStoryOverlay>(CompilerGenerated.PuzzleStoryOverlayAdapter.Adapt(new CompilerGenerated.PuzzleStoryCallback(o => {
			return o.StoryName(title).Images(images);
		}))).closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
			is_exclusive = false;
			Player.isStoryMode = false;
		}));
	}
	
	/// <summary>
	/// A truthy "date" entry selects the daily reward overlay; otherwise the generic reward overlay
	/// is used.
	/// </summary>
	public void reward(Hash o) {
		if (RuntimeServices.ToBool(o["date"])) {
			this.daily_reward(o);
		} else {
			this.special_reward(o);
		}
	}
	
	public void ad_reward(Hash o) {
		this.special_reward(o);
	}
	
	public void tap_reward(Hash o) {
		this.special_reward(o, I18NModule.Localize("FREE LIGHTNINGS"), I18NModule.Localize("Just you earned free lightnings!"));
	}
	
	public void daily_reward(Hash o) {
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleDailyRewardOverlay>(CompilerGenerated.DailyRewardOverlayAdapter.Adapt(new CompilerGenerated.DailyRewardCallback(to => {
			return to.OldValue(RuntimeServices.UnboxInt32(o["old_value"]))
				.Amount(RuntimeServices.UnboxInt32(o["lightning"]));
		}))).closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
			is_exclusive = false;
		}));
	}
		
	public void special_reward(Hash o) {
		this.special_reward(o, null, null);
	}
	
	/// <summary>
	/// title and message are null except for tap rewards. The overlay blocks the event queue until
	/// it is closed.
	/// </summary>
	public void special_reward(Hash o, string title, string message) {
		is_exclusive = true;
		PresentPuzzleOverlay<PuzzleRewardOverlay>(CompilerGenerated.RewardOverlayAdapter.Adapt(new CompilerGenerated.RewardCallback(to => {
			return to.TitleName(title)
				.MessageString(message)
				.Amount(RuntimeServices.UnboxInt32(o["lightning"]));
		}))).closeHandler = CompilerGenerated.PuzzleOverlayAdapter.Adapt(new CompilerGenerated.VoidCallback(() => {
			is_exclusive = false;
		}));
	}
	
	public void flash_bottom_up(Hash o)
	{
		if (bottom_up != null) {
			bottom_up.Blink();
		}
	}

	/// <summary>
	/// Banners stack downward, 90 apart from y = 392, and start 0.1 s later for each banner already
	/// showing: with two on screen, the next goes to y = 212 with delay 0.2. The parent is
	/// PuzzleOverlayLayer when found, else this object. When signed in, the achievement id is
	/// reported as 100 percent complete and the result is ignored.
	/// </summary>
	public void achievement(Hash o) {
		GameObject layer = GameObject.Find("PuzzleOverlayLayer");
		GameObject overlay = (GameObject)Instantiate(achievement_prefab);
		overlay.transform.parent = layer != null ? layer.transform : this.transform;
		overlay.transform.localPosition = new Vector3(212, 392 - 90 * num_achievement_banners, 0);
		overlay.transform.localScale = Vector3.one;
		AchievementBanner banner = GetChild(overlay, "Banner").GetComponent<AchievementBanner>();
		banner.Lightning(RuntimeServices.UnboxInt32(o["lightning"]));
		banner.delay = num_achievement_banners * 0.1F;
		banner.callback = () => {
			--num_achievement_banners;
		};
		++num_achievement_banners;
		if (Social.localUser.authenticated) {
			Social.ReportProgress((string)o["id"], 100.0, (bool s) => {});
		}
	}

	/// <summary>
	/// Tutorial steps by level. 1 hides the bottom-up button. 2 shows a press-and-hold finger and
	/// hint on the tile at puzzle (280, 1096), which maps to local (-40, -177). 3 moves a tap
	/// finger to the bottom-up button with a centred hint. 4 points at the tile again and disables
	/// the button's touch. 5 clears the hints and re-enables touch; other levels do nothing.
	/// </summary>
	public void tutorial(Hash o)
	{
		int level = RuntimeServices.UnboxInt32(o["level"]);
		if (level == 1 && bottom_up != null) {
			SetWidgetActive(bottom_up.gameObject, false);
		}
		if (level == 2) {
			Vector3 p = puzzle_space_to_local_space(new Vector3(320 - 40, 1136 - 40, 0));
			make_finger(p, true);
			p = p + new Vector3(0, 160, 0);
			make_balloon(p, I18NModule.Localize("Press a connected tile 1 sec to STACK."));
		}
		if (level == 3) {
			remove_finger();
			remove_balloon();
			if (bottom_up != null) {
				SetWidgetActive(bottom_up.gameObject, true);
			}
			Vector3 q = new Vector3(60, -256, 0);
			make_finger(q, false);
			Vector3 p = puzzle_space_to_local_space(new Vector3(320 - 40, 1136 - 40, 0));
			p = p + new Vector3(0, 60, 0);
			p.x = 0;
			make_balloon(p, I18NModule.Localize("Tap an UP to make connection."));
		}
		if (level == 4) {
			remove_finger();
			remove_balloon();
			if (bottom_up != null) {
				AsButton(bottom_up.gameObject).touchEnabled = false;
			}
			Vector3 p = puzzle_space_to_local_space(new Vector3(320 - 40, 1136 - 40, 0));
			make_finger(p, false);
			p = p + new Vector3(0, 160, 0);
			make_balloon(p, I18NModule.Localize("Tap a connected tile to ATTACK!"));
		}
		if (level == 5) {
			remove_finger();
			remove_balloon();
			if (bottom_up != null) {
				AsButton(bottom_up.gameObject).touchEnabled = true;
			}
		}
	}

	/// <summary>
	/// Shows a brief hint balloon over the tapped position, with the arrow offset worked out as in
	/// lost_warning, and removes it 0.8 s later.
	/// </summary>
	public void tutorial_three_match(Hash o)
	{
		if (balloon != null) {
			return;
		}
		Vector3 p = (Vector3)o["position"];
		p = puzzle_space_to_local_space(p);
		p += new Vector3(0, 60, 0);
		float x = p.x;
		p.x = Mathf.Clamp(p.x, -100, 100);
		make_balloon(p, I18NModule.Localize("It requires three or more connection."));
		float lx = (x - p.x);
		GetChild(balloon, "Arrow").transform.localPosition = new Vector3(lx, GetChild(balloon, "Arrow").transform.localPosition.y, GetChild(balloon, "Arrow").transform.localPosition.z);
		float slx = (x - p.x - 4);
		GetChild(balloon, "ShadowArrow").transform.localPosition = new Vector3(slx, GetChild(balloon, "ShadowArrow").transform.localPosition.y, GetChild(balloon, "ShadowArrow").transform.localPosition.z);
		Invoke("delayed_tutorial_three_match", 0.8F);
	}

	public void delayed_tutorial_three_match()
	{
		remove_balloon();
	}

	public void tutorial_bomb(Hash o)
	{
		this.present_story(new List(new object[] { "tutorial_bomb" }, true), I18NModule.Localize("HOW TO PLAY"));
	}

	/// <summary>
	/// Same hint as tutorial_three_match, but 0.2 s after the balloon goes the tutorial_collect
	/// story opens.
	/// </summary>
	public void tutorial_use_tap(Hash o)
	{
		if (balloon != null) {
			return;
		}
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		p += new Vector3(0, 60, 0);
		float x = p.x;
		p.x = Mathf.Clamp(p.x, -100, 100);
		make_balloon(p, I18NModule.Localize("Hey, Wait!"));
		float lx = (x - p.x);
		GetChild(balloon, "Arrow").transform.localPosition = new Vector3(lx, GetChild(balloon, "Arrow").transform.localPosition.y, GetChild(balloon, "Arrow").transform.localPosition.z);
		float slx = (x - p.x - 4);
		GetChild(balloon, "ShadowArrow").transform.localPosition = new Vector3(slx, GetChild(balloon, "ShadowArrow").transform.localPosition.y, GetChild(balloon, "ShadowArrow").transform.localPosition.z);
		Invoke("delayed_tutorial_use_tap", 0.8F);
	}

	public void delayed_tutorial_use_tap()
	{
		remove_balloon();
		Invoke("present_tutorial_use_tap", 0.2F);
	}

	public void present_tutorial_use_tap()
	{
		this.present_story(new List(new object[] { "tutorial_collect" }, true), I18NModule.Localize("HOW TO PLAY"));
	}

	/// <summary>
	/// Same as tutorial_use_tap, except the story that follows is tutorial_stage5.
	/// </summary>
	public void tutorial_use_stack(Hash o)
	{
		if (balloon != null) {
			return;
		}
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		p += new Vector3(0, 60, 0);
		float x = p.x;
		p.x = Mathf.Clamp(p.x, -100, 100);
		make_balloon(p, I18NModule.Localize("Hey, Wait!"));
		float lx = (x - p.x);
		GetChild(balloon, "Arrow").transform.localPosition = new Vector3(lx, GetChild(balloon, "Arrow").transform.localPosition.y, GetChild(balloon, "Arrow").transform.localPosition.z);
		float slx = (x - p.x - 4);
		GetChild(balloon, "ShadowArrow").transform.localPosition = new Vector3(slx, GetChild(balloon, "ShadowArrow").transform.localPosition.y, GetChild(balloon, "ShadowArrow").transform.localPosition.z);
		Invoke("delayed_tutorial_use_stack", 0.8F);
	}

	public void delayed_tutorial_use_stack()
	{
		remove_balloon();
		Invoke("present_tutorial_use_stack", 0.2F);
	}

	public void present_tutorial_use_stack()
	{
		this.present_story(new List(new object[] { "tutorial_stage5" }, true), I18NModule.Localize("HOW TO PLAY"));
	}

	/// <summary>
	/// Offsets the finger tip onto the point: (38, -60) for the tap pose, (33, -40) for the press
	/// pose. The finger starts invisible and fades in over 0.25 s after a 0.8 s delay.
	/// </summary>
	public void make_finger(Vector3 p, bool is_press)
	{
		finger = (GameObject)Instantiate(attention_finger_prefab);
		finger.transform.parent = transform;
		finger.transform.localPosition = p + (!is_press ? new Vector3(38, -60, 0) : new Vector3(33, -40, 0));
		finger.transform.localScale = Vector3.one;
		finger.GetComponent<AttentionFinger>().isPress = is_press;
		finger.GetComponent<UIWidget>().alpha = 0;
		Delay(EaseInOutSine(TweenA(finger, 0.25F, 1)), 0.8F);
	}

	public void remove_finger()
	{
		if (finger != null) {
			Destroy(finger);
			finger = null;
		}
	}

	public void make_balloon(Vector3 p, string text)
	{
		balloon = (GameObject)Instantiate(balloon_prefab);
		balloon.transform.parent = transform;
		balloon.transform.localPosition = p;
		balloon.transform.localScale = Vector3.zero;
		GetChild(balloon, "Label").GetComponent<UILabel>().text = text;
		EaseOutBack(TweenS(balloon, 0.4F, 1));
	}

	/// <summary>
	/// Copies the reference into g so the closure destroys this balloon even if make_balloon
	/// assigns a new one during the 0.2 s shrink.
	/// </summary>
	public void remove_balloon() {
		if (balloon != null) {
			GameObject g = balloon;
			AnimateAndThen(EaseInBack(TweenS(g, 0.2F, 0)), true, () => Destroy(g));
			balloon = null;
		}
	}

	public void make_broken_smoke(Hash o)
	{
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		GameObject t = (GameObject)Instantiate(broken_smoke_prefab);
		t.transform.parent = this.transform;
		t.transform.localPosition = p;
		t.transform.localScale = Vector3.one;
	}
	
	public void make_explosion(Hash o) {
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		GameObject t = (GameObject)Instantiate(explosion_prefab);
		t.transform.parent = this.transform;
		t.transform.localPosition = p;
		t.transform.localScale = Vector3.one;
	}

	/// <summary>
	/// Number of particles: amount = round(gain / atk_score * zip_count / all), at least 1, where
	/// atk_score is Player.atk for swords and 1 otherwise. A gain of 300 with zip_count 2, all 6
	/// and no sword gives 100: digits 0, 0, 1, so one particle at scale 1.0. Particles fly toward
	/// the origin piece's targetPosition, computed when each particle asks for it.
	/// </summary>
	public void make_stacked_piece_particles(Hash o, Hash side_effect)
	{
		float old_score = RuntimeServices.UnboxSingle(side_effect["old_score"]);
		float score = RuntimeServices.UnboxSingle(side_effect["score"]);
		float all = RuntimeServices.UnboxSingle(side_effect["all"]);
		float zip_count = RuntimeServices.UnboxSingle(o["zip_count"]);
		float atk_score = RuntimeServices.ToBool(o["is_sword"]) ? Player.atk : 1.0F;
		long amount = (long)Mathf.Max(1, Mathf.Round(((score - old_score) / atk_score) * (zip_count / all)));
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		Piece piece = o["origin"] as Piece;
		CompilerGenerated.Vector3Provider destination = (() => {
			return this.puzzle_space_to_local_space(piece.targetPosition);
		});
		object texture = o["texture"];
		float log_amount = Mathf.Log10(amount);
		int j = 0;
		float scale = 0.5F;
		// Same digit-by-digit scheme as the sword particles in stacked(), but the first digit's
		// particles start at half the size.
		for (int k = 0; amount > 0; ++k) {
			if (j >= (log_amount - 3)) {
				for (int i = 0, im = (int)(amount % 10); i < im; ++i) {
					GameObject t = (GameObject)Instantiate(this.piece_particle_prefab);
					t.transform.parent = this.transform;
					t.GetComponent<PieceParticle>().Initialize(k, p, destination, scale, (string)texture);
				}
			}
			amount /= 10;
			scale += 0.25F;
			j++;
		}
	}

	/// <summary>
	/// Position of the slot's UnitImage child, converted through world space into this object's
	/// local space. It needs unit_layer set and that child present.
	/// </summary>
	public Vector3 unit_position_of(int slot)
	{
		UnitCell cell = unit_layer.cellAt(slot);
		Transform t = cell.gameObject.transform.Find("UnitImage");
		Vector3 p = t.TransformPoint(Vector3.zero);
		p = this.transform.InverseTransformPoint(p);
		return p;
	}

	public Vector3 exp_meter_position_of(int slot)
	{
		UnitCell cell = unit_layer.cellAt(slot);
		Transform t = cell.gameObject.transform.Find("EXPMeterBackground");
		Vector3 p = t.TransformPoint(Vector3.zero);
		p = this.transform.InverseTransformPoint(p);
		return p;
	}

	public void make_stacked_piece_slime(Hash o)
	{
		Piece piece = o["origin"] as Piece;
		CompilerGenerated.Vector3Provider destination = (() => {
			return puzzle_space_to_local_space(piece.piecePosition);
		});
		this.make_piece_slime(o, destination, true);
	}
	
	/// <summary>
	/// The slime starts at the event position, passes a point 20 above the origin piece's score
	/// spot, and ends wherever d points. Its colour is random for the colour index, and its scale
	/// runs 0.6 to 1.0 from piece_slime_scale. fast is true for slimes sent to the monster.
	/// </summary>
	public void make_piece_slime(Hash o, CompilerGenerated.Vector3Provider d, bool fast) {
		Vector3 p = (Vector3)o["position"];
		p = this.puzzle_space_to_local_space(p);
		Piece piece = o["origin"] as Piece;
		Vector3 center = this.to_score_effect_position(piece.piecePosition, 0) + new Vector3(0, 20, 0);
		Color c = BrokenPiece.randomColorOf(RuntimeServices.UnboxInt32(o["color_index"]));
		double scale = 0.6 + 0.4 * Mathf.Clamp(piece_slime_scale, 0, 1);
		GameObject t = (GameObject)Instantiate(piece_slime_prefab);
		t.transform.parent = this.transform;
		t.GetComponent<UIWidget>().color = c;
		t.GetComponent<PieceSlime>().Initialize(p, center, (float)scale, d, fast);
	}

	/// <summary>
	/// Twelve fragments at the target, each scaled to 0.5 to 0.8 of the prefab's scale.
	/// </summary>
	public void make_lightning_broken_piece(Hash o)
	{
		Vector3 p = (Vector3)o["position"];
		p = puzzle_space_to_local_space(p);
		int color_index = RuntimeServices.UnboxInt32(o["color_index"]);
		for (int i = 0; i < 12; ++i) {
			GameObject t = (GameObject)Instantiate(this.broken_piece_prefab);
			t.transform.parent = transform;
			t.GetComponent<BrokenPiece>().Initialize(p, (uint)color_index);
			t.transform.localScale = t.transform.localScale * UnityEngine.Random.Range(0.5f, 0.8f);
		}
	}

	/// <summary>
	/// Two puffs at p, the second starting 0.15 s after the first.
	/// </summary>
	public void make_lightning_smoke(Vector3 p, Hash o)
	{
		for (int i = 0; i < 2; ++i) {
			GameObject t = (GameObject)Instantiate(this.lightning_smoke_prefab);
			t.transform.parent = this.transform;
			t.transform.localPosition = p;
			t.transform.localScale = Vector3.one;
			t.GetComponent<LightningSmoke>().delay = i * 0.15F;
		}
	}

	/// <summary>
	/// n smokes at the monster, 0.1 s apart; make_monster_smoke spaces its smokes 0.15 s apart.
	/// </summary>
	public void make_attack_smoke(float n) {
		for (int i = 0; i < n; ++i) {
			GameObject t = (GameObject)Instantiate(this.attack_smoke_prefab);
			t.transform.parent = this.transform;
			t.transform.localPosition = monster_position();
			t.transform.localScale = Vector3.one;
			t.GetComponent<AttackSmoke>().delay = i * 0.1F;
		}
	}
	
	public void make_monster_smoke(float n) {
		for (int i = 0; i < n; ++i) {
			GameObject t = (GameObject)Instantiate(this.broken_monster_smoke_prefab);
			t.transform.parent = this.transform;
			t.transform.localPosition = monster_position();
			t.transform.localScale = Vector3.one;
			t.GetComponent<BrokenMonsterSmoke>().delay = i * 0.15F;
		}
	}

	/// <summary>
	/// oy raises the label above the standard 120 offset; stacked passes 90.
	/// </summary>
	public void display_score(long n, string detail, Vector3 p, float oy)
	{
		p = this.to_score_effect_position(p, oy);
		GameObject t = (GameObject)Instantiate(this.score_display_prefab);
		t.transform.parent = this.transform;
		t.GetComponent<ScoreDisplay>().Initialize(n, detail, p);
	}

	/// <summary>
	/// Shows an "x" plus atk label for unit slots 0 to 2, in a row 120 above the score spot at -60,
	/// 0 and +60, skipping empty slots. Each label fades in over 0.3 s after 0.2 s, fades out after
	/// 0.1 s more, then is destroyed.
	/// </summary>
	public void display_unit_factors(Vector3 p)
	{
		p = this.to_score_effect_position(p, 0);
		this.display_unit_factor(Player.units[0], p + new Vector3(-60, 120, 0), RGB(0x4A9FA7));
		this.display_unit_factor(Player.units[1], p + new Vector3(0, 120, 0), RGB(0x175D60));
		this.display_unit_factor(Player.units[2], p + new Vector3(60, 120, 0), RGB(0xECE632));
	}

	public void display_unit_factor(Unit u, Vector3 p, Color c)
	{
		if (u != null) {
			GameObject f = (GameObject)Instantiate(this.unit_factor_prefab);
			f.transform.parent = transform;
			f.transform.localPosition = p;
			f.transform.localScale = Vector3.one;
			f.transform.Find("Background").GetComponent<UIWidget>().color = c;
			f.transform.Find("Label").GetComponent<UILabel>().text = (new StringBuilder("x")).Append(u.atk).ToString();
			AnimateAndThen(Delay(EaseOutSine(FromA(TweenA(f, 0.3F, 1), 0)), 0.2F), true, () => {
				AnimateAndThen(Delay(EaseOutSine(FromA(TweenA(f, 0.3F, 0), 1)), 0.1F), true, () => Destroy(f));
			});
		}
	}

	/// <summary>
	/// Without a header, a fixed point (139, 414) is used. Otherwise header.monsterPosition is
	/// taken as a world point, mapped into local space and raised by 10.
	/// </summary>
	public Vector3 monster_position()
	{
		if (header == null) { return new Vector3(139, 414, 0); }
		Vector3 p = transform.InverseTransformPoint(header.monsterPosition);
		p += new Vector3(0, 10, 0);
		return p;
	}

	/// <summary>
	/// Places the point 120 + oy above p, with x clamped to ±200 so labels stay within that band.
	/// </summary>
	public Vector3 to_score_effect_position(Vector3 p, float oy)
	{
		p = this.puzzle_space_to_local_space(p) + new Vector3(0, 120 + oy, 0);
		p.x = Mathf.Clamp(p.x, -200, 200);
		return p;
	}
	
	/// <summary>
	/// x shifts by -320, and the y expression reduces to 919 - p.y, so y is flipped; z is dropped.
	/// Puzzle (320, 0) maps to (0, 919), and (280, 1096) maps to (-40, -177).
	/// </summary>
	public Vector3 puzzle_space_to_local_space(Vector3 p) {
		float tx = p.x - (640 - 320);
		float ty = (568 - (540 - (1136 - p.y))) - 255 - 18 + 28;
		return new Vector3(tx, ty, 0);
	}
}
