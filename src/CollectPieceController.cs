/*
 * Handles touch input for the collect puzzle and turns each move into effects. Each frame
 * input_touch reads the first touch and does one of three things: it finishes a pending lightning
 * shot, starts a shot requested through PuzzleEvent.shot_lightning, or tracks a touch on one
 * piece. A tap under 0.2 s on a group of three or more collects it, and rec_score then opens a
 * box, damages the monster or adds experience, depending on the piece kind. A 0.2 s hold previews
 * the group, and a 0.5 s hold zips it into the touched piece. Results are pushed as hash events,
 * usually also attached to the affected pieces by notify. After each move, pack picks the next
 * action callback, and a monster death switches to result mode, which empties the board and
 * advances the stage.
 */
using Boo.Lang.Runtime;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Utils;
using Utils.UI;


[System.Serializable]
public partial class CollectPieceController : PieceController
{
	/// <summary>
	/// Seconds the current piece has been held, reset when a touch begins. The thresholds 0.2 and
	/// 0.5 separate tap, preview and stack.
	/// </summary>
	protected float touching_time;
	/// <summary>
	/// Set when attack_monster sees the monster die. While it is set, pack routes to
	/// act_collect_all, and boxes and attacks are skipped. It is cleared once the board is empty
	/// and the stage has advanced.
	/// </summary>
	protected bool is_result_mode;
	/// <summary>
	/// Pieces previewed during a 0.2 s hold, excluding the touched piece itself. It is null when no
	/// preview is active, which keeps the preview from starting more than once per hold.
	/// </summary>
	protected Boo.Lang.List pre_zipping_pieces;
	/// <summary>
	/// While true, input_touch ignores the finger and only counts lightning_time up to 0.85 s
	/// before applying the shot.
	/// </summary>
	protected bool is_using_lightning;
	protected float lightning_time;
	/// <summary>
	/// Set when the finger slides onto a different piece. Input is ignored until a touch begin or
	/// end clears it.
	/// </summary>
	protected bool is_freezed;
	/// <summary>
	/// Copy of the request taken from PuzzleEvent.shot_lightning. It is compared with "cancel" and
	/// "damage", and any other value applies the stack effect.
	/// </summary>
	protected string shot_lightning;
	/// <summary>
	/// Tutorial hint counters: stack hints fire on every third qualifying attack, tap hints on
	/// every fifth hold-stack.
	/// </summary>
	protected int tutorial_use_stack;
	protected int tutorial_use_tap;
	/// <summary>
	/// A tap is refused only in stage 0, below tutorial level 3, on a sword piece. It is read only
	/// after touched_piece has been checked as non-null.
	/// </summary>
	public bool can_tap{
		get{
			return Player.stage != 0 || tutorial_level >= 3 || !touched_piece.isSword;
		}
	}
	public void Awake()
	{
		tactics_name = "collect";
		// Clears a request left in the shared static, so it is not fired on this controller's
		// first frame.
		PuzzleEvent.shot_lightning = null;
	}
	public override void input_touch()
	{
		// Shared holder that lets ZipCountSequence read the collected pieces once Collect has
		// filled them.
		CollectState state = new CollectState();
		tutorial_levelup(1);
		BaconTouch touch = BaconTouch.touches[0];
		// A frozen controller swallows moves and stationary frames, so a slide onto another piece
		// cannot continue into a new selection.
		if (is_freezed) {
			if (touch.isBegan || touch.isEnded) {
				is_freezed = false;
			} else {
				return;
			}
		}
		if (is_using_lightning) {
			lightning_time += BaconMonoBehaviour.dt;
			// After 0.85 s the shot lands. "damage" deals 5 to the touched piece and scores it
			// only if it is a box; otherwise the piece receives a stack of zip count.
			if (lightning_time >= 0.85f) {
				is_using_lightning = false;
				if (shot_lightning == "damage") {
					touched_piece.Damage(5, "lightning", touched_piece);
					if (touched_piece.isBox) {
						rec_score( touched_piece, new Boo.Lang.List(new object[]{touched_piece}, true), new Boo.Lang.List(new object[]{touched_piece.zipCount}, true));
					} else {
						SoundEffector.Play("p_bomb");
					}
				} else {
					// Worked example: with highSwordStack 20 and the default scale 0.3, zip_count is 6.
					// The piece gets zip count 6 and the monster gets 60 turns. The checked casts
					// throw instead of wrapping if the value overflows or goes negative.
					int zip_count = checked((int)(Player.highSwordStack * GameEnv.const_single("stack_lightning_scale", 0.3f)));
					touched_piece.SetZipCount(0.2f, checked((uint)zip_count));
					Player.monster.AddTotalTurn(zip_count * 10);
				}
				// Adds no turn, and because pack clears touched_piece the next frame starts
				// without a selection.
				pack(0);
			}
		} else {
			if (touch.isBegan) {
				touching_time = 0;
			}
			// A lightning menu answer takes priority over normal handling. The static is cleared
			// at once, so the answer is consumed one time.
			if (PuzzleEvent.shot_lightning != null) {
				shot_lightning = PuzzleEvent.shot_lightning;
				PuzzleEvent.shot_lightning = null;
				shoot_lightning();
			} else {
				if (touched_piece) {
					touching_time += BaconMonoBehaviour.dt;
				}
				if (touch.isBegan || touch.isMoved) {
					Piece piece = touching_piece(touch);
					if (piece) {
						is_beginning = true;
						// The first piece under the finger becomes the selection; later frames of
						// the same touch only check whether the finger has left it.
						if (null == touched_piece) {
							touched_piece = piece;
							touched_piece.SetMode(PieceMode.Touching);
							// Bombs are never collected by touch; touching one shows a hint from
							// stage 1 on and drops the selection.
							if (touched_piece.isBomb) {
								if (Player.stage >= 1) {
									Boo.Lang.Hash h_bomb = new Boo.Lang.Hash();
									h_bomb.Add("name", "TutorialBomb");
									h_bomb.Add("position", touched_piece.piecePosition);
									PuzzleEvent.Push(h_bomb);
								}
								cancel_touch();
								SoundEffector.Play("p_tap");
							} else {
								// Groups smaller than three cannot be collected. With lightning
								// unlocked, the game pauses and opens the lightning menu, whose
								// answer returns through PuzzleEvent.shot_lightning.
								if (touched_piece.PreCollect() < 3) {
									if (Player.isLightningUnlocked) {
										Player.isPausing = true;
										touched_piece.ChangeToLightning();
										Boo.Lang.Hash h_lightning = new Boo.Lang.Hash();
										h_lightning.Add("name", "LightningMenu");
										h_lightning.Add("position", touched_piece.piecePosition);
										h_lightning.Add("is_box", touched_piece.isBox);
										PuzzleEvent.Push(h_lightning);
										SoundEffector.Play("p_tap_lightning");
									} else {
										if (Player.stage >= 1) {
											Boo.Lang.Hash h_collect = new Boo.Lang.Hash();
											h_collect.Add("name", "TutorialThreeMatch");
											h_collect.Add("position", touched_piece.piecePosition);
											PuzzleEvent.Push(h_collect);
										}
										cancel_touch();
									}
								} else {
									SoundEffector.Play("p_tap");
								}
							}
						} else if (piece != touched_piece) {
							// Sliding onto another piece drops the selection and any preview, so a
							// drag cannot collect a different group.
							is_freezed = true;
							cancel_touch();
							cancel_pre_zipping_pieces();
							return;
						}
					} else {
						cancel_touch();
					}
				} else if (touch.isEnded) {
					if (touched_piece && touched_piece.isTouching && !(touched_piece.isLightning)) {
						// Example: a release at 0.15 s on a group of 4 collects it with one added
						// turn, while a release at 0.3 s only returns the piece to Idle.
						if (touching_time < 0.2f && can_tap) {
							int collect_count = touched_piece.PreCollect();
							if (collect_count >= 3) {
								// Collect fills state.Pieces, and the nums list then reads each
								// collected piece's zip count through ZipCountSequence.
								state.Pieces = touched_piece.Collect("collected", touched_piece);
								Boo.Lang.List nums = new Boo.Lang.List(new ZipCountSequence(state));
								rec_score( touched_piece, state.Pieces, nums);
								piece_sound(touched_piece);
								pack(1);
							}
						} else {
							touched_piece.SetMode(PieceMode.Idle);
							cancel_touch();
						}
					}
					// A preview still showing at release is handed to connect_pieces before being
					// cancelled.
					if (null != pre_zipping_pieces) {
						connect_pieces();
					}
					cancel_pre_zipping_pieces();
				} else {
					// A stationary touch feeds the idle hint timer.
					find_connection();
				}
				if (!(touch.isEnded)) {
					if ((touched_piece && touched_piece.isTouching) && !(touched_piece.isLightning)) {
						// This check runs every frame of the hold, but a successful stack ends in
						// pack(1), which clears touched_piece, so a hold stacks once.
						if (touching_time >= 0.5f) {
							// Sword pieces are stacked by holding only while tutorial_level is 2
							// or less; other kinds always are.
							if (tutorial_level <= 2 || !(touched_piece.isSword)) {
								if (touched_piece.isSword) {
									tutorial_levelup(2);
								}
								cancel_pre_zipping_pieces();
								int total_num = touched_piece.PreCollect();
								if ((total_num >= 3) && !(touched_piece.isBox2)) {
									tutorial_use_tap_event();
									// The old count and score are captured before Zip, so the
									// Stacked event can show the before and after values.
									int old_zip_num = touched_piece.zipCount;
									int old_zip_score = touched_piece.zipScore;
									int bonus = 0;
									// A sword stack counts every bomb on the board as bonus when
									// some unit has love_bomb. For example, 2 bombs give bonus 2,
									// which is passed to Zip and reported in a Skill event listing
									// those bombs.
									if (touched_piece.isSword) {
										Unit unit = Player.FindUnitHasSkill("love_bomb");
										if (unit != null) {
											Boo.Lang.List pieces = new Boo.Lang.List();
											Piece[] all_found = Piece.FindAll();
											for(int i = 0; i < all_found.Length; i++){
												if (all_found[i].isBomb) {
													bonus++;
													pieces.Add(all_found[i]);
												}
											}
											UtilsModule.puts(string.Concat("bonus => ", bonus));
											if (bonus > 0) {
												Boo.Lang.Hash h_love_bomb = new Boo.Lang.Hash();
												h_love_bomb.Add("name", "Skill");
												h_love_bomb.Add("unit", unit);
												h_love_bomb.Add("effects", new Boo.Lang.List(new string[1]{"love_bomb"}));
												h_love_bomb.Add("pieces", pieces);
												h_love_bomb.Add("position", touched_piece.piecePosition);
												PuzzleEvent.Push(h_love_bomb);
											}
										}
									}
									Boo.Lang.List zipped_pieces = touched_piece.Zip(bonus);
									// The touched piece is removed, so the event's "all" total
									// sums only the absorbed pieces.
									zipped_pieces.Remove(touched_piece);
									int zip_num = touched_piece.zipCount;
									int zip_score = touched_piece.zipScore;
									stacked_event( zipped_pieces, zip_num, old_zip_num, zip_score, old_zip_score, bonus);
									pack(1);
									SoundEffector.Play("p_stack");
								}
							}
						} else if (touching_time >= 0.2f && null == pre_zipping_pieces) {
							Boo.Lang.List all_pieces = touched_piece.PreCollectList();
							if (all_pieces.Count >= 3) {
								all_pieces.Remove(touched_piece);
								pre_zipping_pieces = all_pieces;
								IEnumerator enumerator;
								enumerator = pre_zipping_pieces.GetEnumerator();
								while (enumerator.MoveNext()) {
									object current = enumerator.Current;
									Piece pre_zipping_piece;
									pre_zipping_piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
									pre_zipping_piece.PreZipping();
								}
							}
							delete_connection(false);
						}
					}
				}
			}
		}
	}
	/// <summary>
	/// Applies the lightning menu answer. "cancel" just drops the touch. Otherwise one lightning is
	/// consumed, the free count read before UseLightning is reported, and the 0.85 s delay that
	/// input_touch waits out begins.
	/// </summary>
	public void shoot_lightning()
	{
		if (shot_lightning == "cancel") {
			cancel_touch();
			return;
		}
		is_using_lightning = true;
		lightning_time = 0;
		touched_piece.ResetLightning();
		touched_piece.SetMode(PieceMode.Idle);
		int lightning = Player.freeLightning;
		Player.UseLightning(1);
		Boo.Lang.Hash h_lightning = new Boo.Lang.Hash();
		h_lightning.Add("name", "Lightning");
		h_lightning.Add("position", touched_piece.piecePosition);
		h_lightning.Add("color_index", touched_piece.colorIndex);
		h_lightning.Add("lightning", lightning);
		h_lightning.Add("is_box", touched_piece.isBox);
		PuzzleEvent.Push(h_lightning);
		SoundEffector.Play("p_on_thunder");
	}
	/// <summary>
	/// First step of the result sequence, which waits until play is unpaused and the board is
	/// stable.
	/// </summary>
	public void act_collect_all()
	{
		if (Player.isPausing) {
			return ;
		}
		if (!(is_stable)) {
			return ;
		}
		update_action(new CompilerGenerated.VoidCallback(this.act_damage_all));
	}
	public void act_damage_all()
	{
		if (Player.isPausing) {
			return ;
		}
		// Moves on only once actionCounter reaches 2, then clears the board through
		// act_damage_all_loop.
		if (actionCounter < 2) {
			return ;
		}
		update_action(new CompilerGenerated.VoidCallback(this.act_damage_all_loop));
		SoundEffector.Play("p_reset");
		delete_connection(true);
	}
	/// <summary>
	/// Every 0.085 s this deletes up to three pieces, walking FindAll in reverse, and repeats until
	/// none remain. For example, 7 pieces go in steps of 3, 3 and 1. Then the stage advances,
	/// maxStage is raised if needed, the reward and next monster are set up, progress is saved, and
	/// normal play resumes through act_pack_piece.
	/// </summary>
	public void act_damage_all_loop()
	{
		if (actionTimer < 0.085f) {
			return ;
		}
		if (!(is_stable)) {
			return ;
		}
		int count = 0;
		IEnumerator enumerator;
		{
			Piece piece;
			enumerator = Boo.Lang.Builtins.reversed(Piece.FindAll()).GetEnumerator();
			while (enumerator.MoveNext()) {
				object current = enumerator.Current;
				piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
				piece.Delete("result", piece);
				if ((count += 1) >= 3) {
					break ;
				}
				delete_connection(false);
			}
		}
		if (Piece.FindAll().Length > 0) {
			update_action(new CompilerGenerated.VoidCallback(this.act_damage_all_loop));
		} else {
			// Each new stage restarts the tutorial level at 0.
			tutorial_level = 0;
			Player.stage += 1;
			if (Player.stage > Player.maxStage) {
				Player.maxStage = Player.stage;
			}
			Player.PushReward();
			Player.EncounterMonster();
			Player.ResetCoolDown();
			Player.Save();
			is_result_mode = false;
			update_action(new CompilerGenerated.VoidCallback(this.act_pack_piece));
			FiveRocksUnity.FiveRocks.SetUserLevel(Player.stage);
		}
	}
	/// <summary>
	/// Only a piece still in Touching mode is reset, but the reference is cleared either way. With
	/// no selection, this does nothing.
	/// </summary>
	public override void cancel_touch()
	{
		if (touched_piece) {
			if (touched_piece.isTouching) {
				touched_piece.ResetLightning();
				touched_piece.SetMode(PieceMode.Idle);
			}
			touched_piece = null;
		}
	}
	/// <summary>
	/// Restores every previewed piece and forgets the list. With no active preview, this does
	/// nothing.
	/// </summary>
	public void cancel_pre_zipping_pieces()
	{
		if (null == pre_zipping_pieces) {
			return ;
		}
		IEnumerator enumerator;
		{
			Piece piece;
			enumerator = pre_zipping_pieces.GetEnumerator();
			while (enumerator.MoveNext()) {
				object current = enumerator.Current;
				piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
				piece.CancelPreZipping();
			}
		}
		pre_zipping_pieces = null;
	}
	/// <summary>
	/// Ends a move. In result mode it goes to the clearing sequence; otherwise add_turn decides
	/// between act_delete_all and act_pack_piece. Taps and stacks pass 1, lightning passes 0.
	/// </summary>
	public void pack(int added_turn)
	{
		delete_connection(false);
		if (is_result_mode) {
			update_action(new CompilerGenerated.VoidCallback(this.act_collect_all));
		} else if (add_turn(added_turn, added_turn)) {
			update_action(new CompilerGenerated.VoidCallback(this.act_delete_all));
		} else {
			update_action(new CompilerGenerated.VoidCallback(this.act_pack_piece));
		}
		touched_piece = null;
	}
	public void rec_score(Piece piece, Boo.Lang.List all_pieces, Boo.Lang.List nums)
	{
		int score = 0;
		int max_zip_count = 0;
		IEnumerator enumerator;
		enumerator = nums.GetEnumerator();
		while (enumerator.MoveNext()) {
			// score is the summed score of all zip counts, and max_zip_count is the largest single
			// zip count. Empty nums gives 0 for both.
			int zip_count = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(enumerator.Current);
			score += GameParam.Stack2Score(zip_count);
			if (zip_count > max_zip_count) {
				max_zip_count = zip_count;
			}
		}
		// Only experience pieces can raise highNumber, and the record uses the summed score.
		if (piece.isExp && score > Player.highNumber) {
			Player.highNumber = score;
			Boo.Lang.Hash h_high_number = new Boo.Lang.Hash();
			h_high_number.Add("name", "HighNumber");
			h_high_number.Add("num", score);
			notify(all_pieces, h_high_number);
		}
		// Boxes open at boxGrade + 1 outside result mode. Swords update highSwordStack from the
		// largest zip count and turn the score into damage using Player.atk. Experience pieces add
		// the score to slot colorIndex - 1.
		if (piece.isBox) {
			if (!is_result_mode) {
				open_box(all_pieces, piece.boxGrade + 1, piece.piecePosition);
			}
		} else if (piece.isSword) {
			if (max_zip_count > Player.highSwordStack) {
				Player.highSwordStack = max_zip_count;
			}
			int damage = GameParam.AttackDamage(score, Player.atk);
			Achievement.SwordDamage(damage);
			if (!Player.monster.isFinal) {
				attack_monster(all_pieces, score, damage, piece.piecePosition);
			}
			// The ulong record is compared as a long against the int damage; a larger damage
			// replaces it and is announced.
			if (damage > (long)Player.highScore) {
				Player.highScore = checked((ulong)damage);
				Boo.Lang.Hash h_high_score = new Boo.Lang.Hash();
				h_high_score.Add("name", "HighScore");
				h_high_score.Add("score", damage);
				notify(all_pieces, h_high_score);
			}
		} else if (piece.isExp) {
			add_exp(all_pieces, piece.colorIndex - 1, score, piece.piecePosition);
			update_sword_zip_count();
			Achievement.CollectedExp(score);
		}
	}
	/// <summary>
	/// Drops an item for the grade from the living units and all known unit names. A unit result is
	/// added to the player before the BoxOpened event.
	/// </summary>
	public void open_box(Boo.Lang.List all_pieces, int grade, Vector3 pos)
	{
		UtilsModule.puts(string.Concat("box grade => ", grade));
		Boo.Lang.List results = new Boo.Lang.List(new AliveUnits());
		Boo.Lang.Hash result = GameParam.DropItem(grade, results, new Boo.Lang.List(Player.allUnits.Keys));
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(result["item"], "unit")) {
			Player.InitUnit((string) result["name"]);
		}
		Boo.Lang.Hash h_box_opened = new Boo.Lang.Hash();
		h_box_opened.Add("name", "BoxOpened");
		h_box_opened.Add("result", result);
		h_box_opened.Add("position", pos);
		notify(all_pieces, h_box_opened);
		SoundEffector.Play("tbox_open");
	}
	public void attack_monster(Boo.Lang.List all_pieces, int score, int damage, Vector3 pos)
	{
		UtilsModule.puts(string.Concat("Player.atk => ", Player.atk));
		if (is_result_mode) {
			return ;
		}
		// At stage 5, attacks with a score from 3 to 8 count toward a hint shown on every third
		// one.
		if (Player.stage == 5 && score >= 3 && score < 9) {
			tutorial_use_stack += 1;
			if (tutorial_use_stack % 3 == 0) {
				Boo.Lang.Hash h_tutorial_use_stack = new Boo.Lang.Hash();
				h_tutorial_use_stack.Add("name", "TutorialUseStack");
				h_tutorial_use_stack.Add("position", pos);
				PuzzleEvent.Push(h_tutorial_use_stack);
			}
		}
		Monster monster = Player.monster;
		monster.Damage(damage);
		Boo.Lang.Hash h_monster_damage = new Boo.Lang.Hash();
		h_monster_damage.Add("name", "MonsterDamage");
		h_monster_damage.Add("damage", damage);
		h_monster_damage.Add("hp", monster.hp);
		h_monster_damage.Add("has_heal", (monster.heal > 0));
		h_monster_damage.Add("position", pos);
		notify(all_pieces, h_monster_damage);
		// A kill grants the monster's drop unit only if it has one the player lacks. It also sets
		// result mode, which pack then follows.
		if (monster.isDead) {
			Achievement.DestroyedMonster(monster.name);
			Boo.Lang.Hash h_monster_dead = new Boo.Lang.Hash();
			h_monster_dead.Add("name", "MonsterDead");
			h_monster_dead.Add("monster", monster);
			h_monster_dead.Add("stage", Player.stage);
			if (string.IsNullOrEmpty(monster.dropUnit) == false && false == Player.HasUnit(monster.dropUnit)) {
				Boo.Lang.Hash h_drop = new Boo.Lang.Hash();
				h_drop.Add("item", "unit");
				h_drop.Add("name", monster.dropUnit);
				h_monster_dead["result"] = h_drop;
				Player.InitUnit(monster.dropUnit);
			}
			PuzzleEvent.Push(h_monster_dead);
			Player.RequestReview();
			is_result_mode = true;
		}
	}
	public void add_exp(Boo.Lang.List all_pieces, int slot, int score, Vector3 pos)
	{
		// The ExpAdded event is sent only when AddExp returns true.
		if (Player.AddExp(slot, score)) {
			Boo.Lang.Hash h_exp_added = new Boo.Lang.Hash();
			h_exp_added.Add("name", "ExpAdded");
			h_exp_added.Add("slot", slot);
			h_exp_added.Add("exp", score);
			h_exp_added.Add("position", pos);
			notify(all_pieces, h_exp_added);
		}
	}
	/// <summary>
	/// Refreshes the text of sword pieces with a zip count of at least 2 after experience changes.
	/// </summary>
	public void update_sword_zip_count()
	{
		for(int i = 0; i < Piece.FindAll().Length; i++){
			if (Piece.FindAll()[i].isSword && 2 <= Piece.FindAll()[i].zipCount) {
				Piece.FindAll()[i].update_zip_count_text();
			}
		}
	}
	/// <summary>
	/// Reads touched_piece, so it must run before pack clears the selection.
	/// </summary>
	public void stacked_event(Boo.Lang.List all_pieces, int zip_num, int old_zip_num, long zip_score, long old_zip_score, int bonus)
	{
		int all_zip_num = 0;
		IEnumerator enumerator;
		enumerator = all_pieces.GetEnumerator();
		while (enumerator.MoveNext()) {
			object current = enumerator.Current;
			Piece piece;
			piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
			all_zip_num += piece.zipCount;
		}
		Boo.Lang.Hash h_stacked = new Boo.Lang.Hash();
		h_stacked.Add("name", "Stacked");
		h_stacked.Add("num", zip_num);
		h_stacked.Add("old", old_zip_num);
		h_stacked.Add("bonus", bonus);
		h_stacked.Add("all", all_zip_num);
		h_stacked.Add("score", zip_score);
		h_stacked.Add("old_score", old_zip_score);
		h_stacked.Add("is_sword", touched_piece.isSword);
		h_stacked.Add("position", touched_piece.piecePosition);
		notify(all_pieces, h_stacked);
	}
	/// <summary>
	/// Attaches the same hash to every listed piece, then pushes it once as a global event.
	/// </summary>
	public void notify(Boo.Lang.List pieces, Boo.Lang.Hash @params)
	{
		IEnumerator enumerator;
		{
			Piece piece;
			enumerator = pieces.GetEnumerator();
			while (enumerator.MoveNext()) {
				object current = enumerator.Current;
				piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
				piece.AddSideEffect(@params);
			}
		}
		PuzzleEvent.Push(@params);
	}
	/// <summary>
	/// Counts hold-stacks at stage 1 and pushes the tap hint on every fifth.
	/// </summary>
	public void tutorial_use_tap_event()
	{
		if (Player.stage == 1) {
			tutorial_use_tap += 1;
			if (tutorial_use_tap % 5 == 0) {
				Boo.Lang.Hash h_tutorial_use_tap = new Boo.Lang.Hash();
				h_tutorial_use_tap.Add("name", "TutorialUseTap");
				h_tutorial_use_tap.Add("position", touched_piece.piecePosition);
				PuzzleEvent.Push(h_tutorial_use_tap);
			}
		}
	}
	/// <summary>
	/// Runs only outside the tutorial. After more than 5 s of accumulated frames it resets the
	/// timer and, if no piece is already shining, flashes a connectable group or pushes
	/// FlashUpButton when none is found.
	/// </summary>
	public void find_connection()
	{
		if (tutorial_level > 0) {
			return ;
		}
		flash_timer += BaconMonoBehaviour.dt;
		if (flash_timer <= 5) {
			return ;
		}
		flash_timer = 0;
		if (has_shining_piece()) {
			return ;
		}
		Boo.Lang.List connected_pieces = is_exit_connection();
		if (connected_pieces != null) {
			IEnumerator enumerator;
			{
				Piece piece;
				enumerator = connected_pieces.GetEnumerator();
				while (enumerator.MoveNext()) {
					object current = enumerator.Current;
					piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
					piece.Flash();
				}
			}
		} else {
			Boo.Lang.Hash h = new Boo.Lang.Hash();
			h.Add("name", "FlashUpButton");
			PuzzleEvent.Push(h);
		}
	}
	/// <summary>
	/// Returns true as soon as any piece on the board is shining; an empty board gives false.
	/// </summary>
	public bool has_shining_piece()
	{
		IEnumerator enumerator;
		enumerator = Boo.Lang.Builtins.reversed(Piece.FindAll()).GetEnumerator();
		while (enumerator.MoveNext()) {
			object current = enumerator.Current;
			Piece piece;
			piece = current is Piece? (Piece) current : (Piece) Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Piece));
			if (piece.isShining) {
				return true;
			}
		}
		return false;
	}
	/// <summary>
	/// A sword tap also raises the tutorial to level 4, and a killing blow stops the background
	/// music.
	/// </summary>
	public void piece_sound(Piece piece)
	{
		if (piece.isSword) {
			tutorial_levelup(4);
			if (Player.monster.isDead) {
				BgmEffector.Stop();
				SoundEffector.Play("p_attack2");
			} else {
				SoundEffector.Play("p_attack");
			}
		} else {
			SoundEffector.Play("p_fall");
		}
	}

	[Serializable]
	internal class CollectState
	{
		/// <summary>
		/// Set by input_touch after Collect, and read whenever the sequence is enumerated.
		/// </summary>
		internal Boo.Lang.List Pieces;
	}

	[Serializable]
	internal sealed partial class ZipCountSequence : Boo.Lang.GenericGenerator<int>
	{
		internal CollectState State;

		public ZipCountSequence(CollectState state)
		{
			State = state;
		}

		/// <summary>
		/// Reads State.Pieces at enumeration time, not at construction, so it must be enumerated
		/// after the list is assigned.
		/// </summary>
		public override IEnumerator<int> GetEnumerator()
		{
			foreach (object item in State.Pieces)
			{
				Piece p = item as Piece ?? (Piece)RuntimeServices.Coerce(item, typeof(Piece));
				yield return p.zipCount;
			}
		}
	}

	[Serializable]
	internal sealed partial class AliveUnits : Boo.Lang.GenericGenerator<Unit>
	{
		/// <summary>
		/// Yields the player's units, skipping empty slots.
		/// </summary>
		public override IEnumerator<Unit> GetEnumerator()
		{
			foreach (Unit unit in Player.units)
				if (unit != null)
					yield return unit;
		}
	}
}
