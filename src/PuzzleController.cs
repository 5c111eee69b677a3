/*
 * Hosts the puzzle board. Create builds the GameObject and calls Init, which sizes the piece root
 * and PieceCamera from the target rectangle. Tactics are PieceController components swapped on the
 * same GameObject. Tactic changes and bottom-up requests are stored in next_tactics and
 * do_bottom_up and applied in Update only while the current controller is playable. Update also
 * pushes is_touch_enable to the controller before running the current action.
 */
using CompilerGenerated;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang;
using System;

[System.Serializable]
public partial class PuzzleController : BaconActor {
	protected bool is_touch_enable = true;
	protected PieceController piece_controller;
	protected Type next_tactics;
	protected bool do_bottom_up = false;
	protected BaconPlain piece_root;
	protected VoidCallback callback_gameover;

	// static function
	public static PuzzleController Create(string tactics, int x, int y, int width, int height) {
		var pc = BaconMonoBehaviour.CreateComponentAndGameObject(typeof(PuzzleController)) as PuzzleController;
		pc.Init(tactics, x, y, width, height);
		return pc;
	}

	/*

	properties

	*/
	public PieceController pieceController { get { return piece_controller; } }
	public bool canUseSkill {
		get {
			if(! piece_controller.canUseSkill)
				return false;

			int count = 0;
			foreach(Piece piece in piece_controller.puzzles) {
				if(! piece.canUseSkill)
					count ++;
			}
			// True only when the controller allows skills and no puzzle piece refuses.
			return 0 == count;
		}
	}
	public bool isTouchEnable {
		get { return is_touch_enable; }
		set { is_touch_enable = value; }
	}
	public string tacticsName { get { return piece_controller.tacticsName; } }
	public Camera piece_camera { get { return GameObject.Find("PieceCamera").camera; } }

	/*

	init

	*/
	public void Init(string tactics, int x, int y, int width, int height) {
		// Leftover piece counters from a previous board are logged but do not stop initialisation.
		if(0 != Piece.count)
			Util.UtilModule.LogError("Piece.count => " + Piece.count);
		if(0 != Piece.movingCount)
			Util.UtilModule.LogError("Piece.movingCount => " + Piece.movingCount);
		if(0 != Piece.deletingCount)
			Util.UtilModule.LogError("Piece.deletingCount => " + Piece.deletingCount);

		PieceGenerator.Reset();
		BasicPiece.SetRootPosition(0, 1136, 0);
		// With no controller yet this swaps at once and initialises the new controller before
		// piece_root is created; it is initialised again below with the real root.
		ChangeTactics(tactics);

		// Height 568 gives scale 0.5: root y = -568 + 284 = -284, a viewport height of 0.5 and an
		// orthographicSize of 3.546; y 568 puts rect.y at 0.5.
		double scale = height / 1136.0d;

		piece_root = BaconPlain.Create("piece_root");
		piece_root.gameObject.layer = LayerMask.NameToLayer("BaconIgnore");
		piece_root.y = (float)(-568 + 568 * scale);
		piece_controller.Init(piece_root, true);


		Rect rc = piece_camera.rect;
		rc.y = (float)(1.0 - y / 1136.0);
		rc.height = (float)scale;
		piece_camera.rect = rc;
		piece_camera.orthographicSize = (float)(7.092 * rc.height);


		update_action(new VoidCallback(act_game));
	}

	public void OnDestroy() {
		if(piece_root) {
			GameObject.Destroy(piece_root.gameObject);
			piece_root = null;
		}
	}

	public void Update() {
		if(pieceController)
			piece_controller.isTouchEnableForce = is_touch_enable;

		if(piece_controller.isPlayable) {
			if(next_tactics != null)
				change_tactics();

			if(do_bottom_up && pieceController) {
				piece_controller.BottomUp();
				do_bottom_up = false;
			}
		}

		action();
	}

	public void BottomUp() {
		do_bottom_up = true;
	}

	public void ChangeTactics(string tactics) {
		var hash = new Hash {
			{ "collect", typeof(CollectPieceController) },
		};
		// Only collect is mapped to a tactic type.
		ChangeTactics(hash[tactics] as Type);
	}

	public void ChangeTactics(Type klass) {
		next_tactics = klass;

		// The first tactic is applied at once; later ones wait for Update and a playable
		// controller.
		if(! pieceController)
			change_tactics();
	}
	
	public void change_tactics() {
		if(pieceController) {
			if(! pieceController.isPlayable) {
				print("piece_controller is not playable");
			}
			// The old controller is destroyed even when it is not playable, after a log line.
			GameObject.Destroy(piece_controller);
		}

		piece_controller = (PieceController)gameObject.AddComponent(next_tactics);
		piece_controller.Init(piece_root, false);
		next_tactics = null;
	}


	// actions

	public void act_game() {
	}

	/// <summary>
	/// Lazily yields every piece from Piece.FindAll whose isReady is false.
	/// </summary>
	internal sealed class NotReadyPieces : GenericGenerator<Piece>
	{
		public override IEnumerator<Piece> GetEnumerator()
		{
			foreach (Piece p in Piece.FindAll())
				if (!p.isReady)
					yield return p;
		}
	}
}
