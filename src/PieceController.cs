using UnityEngine;
using System;
using System.Collections;
using Boo.Lang;

/// <summary>
/// The board: 8x7 pieces on lines, row 0 at the bottom. Pieces fall to fill holes and new ones
/// drop in from above; BottomUp bursts the top row and pushes a new row in from below.
/// </summary>
[System.Serializable]
public class PieceController : BaconActor
{
	public bool isTouchEnableForce = true;

	protected string tactics_name;
	protected Piece touched_piece;
	protected int tutorial_level;
	protected bool is_beginning;
	protected float flash_timer;
	protected BaconPlain piece_root;
	protected float pack_wait;
	protected int board_stage;
	protected List connections = new List();
	protected List warning_pieces = new List();

	[System.NonSerialized]
	protected static string[] BOMB_NAMES = new string[] { "hlinebom", "vlinebom", "crossbom", "squarebom" };

	/// <summary>
	/// No piece moving, swapping, deleting, changing or waiting to break.
	/// </summary>
	public bool is_stable {
		get {
			if (Piece.unstableCount > 0)
				return false;
			foreach (Piece piece in Piece.FindAll()) {
				if (piece.isMatched)
					return false;
			}
			return true;
		}
	}

	protected bool is_playing {
		get { return current_action == new CompilerGenerated.VoidCallback(act_play); }
	}

	public bool isPlayable {
		get { return is_playing && null == touched_piece && is_stable; }
	}

	public bool canUseSkill {
		get { return isPlayable; }
	}

	public IEnumerable puzzles {
		get { return Piece.FindAll(); }
	}

	public string tacticsName {
		get { return tactics_name; }
	}

	/// <summary>
	/// Called first with no root while the controller is swapped in; a start builds a new board,
	/// otherwise the pieces already on the root are played on.
	/// </summary>
	public void Init(BaconPlain root, bool is_start)
	{
		piece_root = root;
		if (null == root)
			return;
		if (is_start) {
			Player.pieceCount = 0;
			Piece.ResetBurstBombCount();
			build();
			if (Player.stage == 0)
				push_event("Tutorial", "level", tutorial_level + 1);
		}
		update_action(new CompilerGenerated.VoidCallback(act_wait_stable));
	}

	public void Update()
	{
		BaconTouch.InputDevice();
		action();
	}

	public virtual void input_touch()
	{
	}

	public virtual void cancel_touch()
	{
	}

	/// <summary>
	/// Stage 0 teaches step by step: each level is reached only from the one before, and the
	/// event shows the step that comes next.
	/// </summary>
	public void tutorial_levelup(int level)
	{
		if (Player.stage != 0 || tutorial_level != level - 1)
			return;
		tutorial_level = level;
		push_event("Tutorial", "level", level + 1);
	}

	/// <summary>
	/// The piece under the finger, taken through the piece camera. A new touch on a plain colour
	/// turns every almighty piece into that colour.
	/// </summary>
	public Piece touching_piece(BaconTouch touch)
	{
		Camera camera = GameObject.Find("PieceCamera").camera;
		Vector3 world = camera.ScreenToWorldPoint(Bacon.BaconToScreen(touch.baconPosition));
		Vector3 p = piece_root.transform.InverseTransformPoint(world);
		float half = BasicPiece.WIDTH / 2f;
		foreach (Piece piece in Piece.FindAll()) {
			Vector3 q = piece.transform.localPosition;
			if (Mathf.Abs(q.x - p.x) < half && Mathf.Abs(q.y - p.y) < half) {
				if (null == touched_piece && !piece.isAlmighty && !piece.isBomb && !piece.isSaboteur && !piece.isBox) {
					foreach (Piece almighty in Piece.FindAllAlmighy())
						almighty.ChangeColor(piece.colorIndex);
				}
				return piece;
			}
		}
		return null;
	}

	/// <summary>
	/// Links every pair of neighbours in a group of three or more.
	/// </summary>
	public void connect_pieces()
	{
		foreach (Piece a in Piece.FindAll()) {
			if (!a.canMatch || a.PreCollect() < 3)
				continue;
			connect(a, a.FindByOffset(1, 0));
			connect(a, a.FindByOffset(0, 1));
		}
	}

	protected void connect(Piece a, Piece b)
	{
		if (!b || !b.canMatch || !a.Match(b.colorIndex))
			return;
		foreach (Connection c in connections) {
			if (c.a == a && c.b == b)
				return;
		}
		BaconTexture tex = BaconTexture.Create(piece_root, "puzzle_pieces/connect");
		tex.gameObject.layer = LayerMask.NameToLayer("Piece");
		tex.SetPosition((a.targetPosition + b.targetPosition) / 2 + new Vector3(0, 0, -0.05f));
		if (a.lineX == b.lineX)
			tex.transform.localRotation = Quaternion.Euler(0, 0, 90);
		PieceConnectAnim anim = (PieceConnectAnim)tex.gameObject.AddComponent(typeof(PieceConnectAnim));
		anim.SetBodyPiece(a, b);
		Connection connection = new Connection();
		connection.anim = anim;
		connection.a = a;
		connection.b = b;
		connections.Add(connection);
	}

	/// <summary>
	/// All links, or only those whose pieces went, moved, got busy or left their group.
	/// </summary>
	public void delete_connection(bool all)
	{
		for (int i = connections.Count - 1; i >= 0; i--) {
			Connection c = (Connection)connections[i];
			if (all || !c.a || !c.b || !c.anim.isBodyIdle || c.anim.isBodyPacked || !c.anim.isConnected3 || c.a.distance(c.b) > BasicPiece.WIDTH + 1) {
				Destroy(c.anim.gameObject);
				connections.RemoveAt(i);
			}
		}
	}

	/// <summary>
	/// A group that can be collected now, or null when the board has none.
	/// </summary>
	public List is_exit_connection()
	{
		foreach (Piece piece in Piece.FindAll()) {
			if (!piece.canMatch)
				continue;
			List pieces = piece.PreCollectList();
			if (pieces.Count >= 3)
				return pieces;
		}
		return null;
	}

	/// <summary>
	/// Counts turns for the record and the units' cooldowns; a healing monster heals each monster
	/// turn. Running out of the turn limit is a turn over: the monster is whole again and the
	/// board goes. True on a turn over.
	/// </summary>
	public bool add_turn(int turn, int monster_turn)
	{
		Monster monster = Player.monster;
		monster.AddTotalTurn(turn);
		for (int i = 0; i < turn; i++) {
			foreach (Unit unit in Player.units) {
				if (unit != null)
					unit.AddTurn();
			}
		}
		if (monster_turn <= 0)
			return false;
		int max_hp = monster.maxHp;
		if (monster.heal > 0 && monster.hp < max_hp) {
			monster.hp = Mathf.Min(max_hp, monster.hp + monster.heal * monster_turn);
			push_event("MonsterHeal", "hp", monster.hp);
		}
		if (monster.maxTurn > 0) {
			monster.turn -= monster_turn;
			if (monster.turn <= 0) {
				monster.turn = monster.maxTurn;
				monster.hp = max_hp;
				push_event("TurnOver", "hp", monster.hp);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// After a skill: the board packs once the wait has passed.
	/// </summary>
	public void Pack(float wait)
	{
		pack_wait = wait;
		delete_connection(false);
		update_action(new CompilerGenerated.VoidCallback(act_pack_piece));
	}

	/// <summary>
	/// The top row bursts (a bomb there goes off), then every row moves up one and a new row
	/// comes in at the bottom.
	/// </summary>
	public void BottomUp()
	{
		delete_connection(true);
		for (int x = 0; x < BasicPiece.MAXX; x++) {
			Piece piece = Piece.Find(x, BasicPiece.MAXY - 1);
			if (piece)
				piece.Damage(1, "burst", piece);
		}
		GameParam.bottomUpTime = GameParam.bottomUpTimeMax;
		tutorial_levelup(3);
		update_action(new CompilerGenerated.VoidCallback(act_bottom_up));
	}

	// actions

	public void act_bottom_up()
	{
		if (!is_stable)
			return;
		for (int y = BasicPiece.MAXY - 2; y >= 0; y--) {
			for (int x = 0; x < BasicPiece.MAXX; x++) {
				Piece piece = Piece.Find(x, y);
				if (piece) {
					piece.SetLine(x, y + 1);
					piece.isPacked = true;
				}
			}
		}
		int exclude = -1;
		for (int x = 0; x < BasicPiece.MAXX; x++) {
			int color = Player.stage == 0 ? BasicPiece.SWORD_COLOR_INDEX : PieceGenerator.Pop(exclude);
			Piece.CreateWithOffset(piece_root, color, x, 0, new Vector3(0, BasicPiece.WIDTH, 0));
			exclude = color;
		}
		update_action(new CompilerGenerated.VoidCallback(act_pack_piece));
	}

	/// <summary>
	/// Once the broken pieces are gone, pieces fall into the holes and new ones fill the board.
	/// </summary>
	public void act_pack_piece()
	{
		if (actionTimer < pack_wait)
			return;
		if (!is_stable)
			return;
		pack_wait = 0;
		if (Piece.FindAll().Length == 0) {
			is_beginning = false;
			if (board_stage != Player.stage) {
				board_stage = Player.stage;
				PuzzleStatus.Init(Player.stage, PuzzleStatus.Level);
				GameParam.bottomUpTime = GameParam.bottomUpTimeMax;
			}
		}
		pack_pieces();
		update_action(new CompilerGenerated.VoidCallback(act_wait_stable));
	}

	/// <summary>
	/// A turn over: every piece goes and the board is filled anew.
	/// </summary>
	public void act_delete_all()
	{
		if (!is_stable)
			return;
		delete_connection(true);
		foreach (Piece piece in Piece.FindAll())
			piece.Delete("reset", piece);
		update_action(new CompilerGenerated.VoidCallback(act_pack_piece));
	}

	public void act_wait_stable()
	{
		if (!is_stable)
			return;
		delete_connection(false);
		foreach (Piece piece in Piece.FindAll())
			piece.isPacked = false;
		flash_timer = 0;
		Piece.ResetBurstBombCount();
		Piece.UpdateZipCountAll();
		update_warning();
		update_action(new CompilerGenerated.VoidCallback(act_play));
	}

	/// <summary>
	/// Touch goes to the tactics while allowed; a pause freezes the board, touch and timer alike.
	/// The bottom-up timer runs once play has begun, outside the tutorial.
	/// </summary>
	public void act_play()
	{
		if (Player.isPausing)
			return;
		if (!isTouchEnableForce) {
			// A tile waiting on its lightning menu keeps its touch, so the shot finds it later.
			if (!(touched_piece && touched_piece.isLightning))
				cancel_touch();
			return;
		}
		if (is_beginning && tutorial_level == 0) {
			GameParam.bottomUpTime = Mathf.Max(0, GameParam.bottomUpTime - dt);
			if (GameParam.bottomUpTime <= 0 && null == touched_piece) {
				BottomUp();
				return;
			}
		}
		input_touch();
	}

	// board

	/// <summary>
	/// A full board from the bag. On stage 0, whose bag holds no swords, the bottom row is swords.
	/// </summary>
	protected void build()
	{
		board_stage = Player.stage;
		GameParam.bottomUpTime = GameParam.bottomUpTimeMax;
		for (int y = 0; y < BasicPiece.MAXY; y++) {
			for (int x = 0; x < BasicPiece.MAXX; x++) {
				int color = Player.stage == 0 && y == 0 ? BasicPiece.SWORD_COLOR_INDEX : PieceGenerator.Pop(color_below(x, y));
				Piece.Create(piece_root, color, x, y);
			}
		}
	}

	/// <summary>
	/// Pieces fall column by column; the holes left at the top get new pieces, one of which may
	/// pop as a bomb and another as a box.
	/// </summary>
	protected void pack_pieces()
	{
		List new_pieces = new List();
		for (int x = 0; x < BasicPiece.MAXX; x++) {
			int line = 0;
			for (int y = 0; y < BasicPiece.MAXY; y++) {
				Piece piece = Piece.Find(x, y);
				if (!piece)
					continue;
				if (y != line) {
					piece.SetLine(x, line);
					piece.isPacked = true;
				}
				line++;
			}
			for (int y = line; y < BasicPiece.MAXY; y++)
				new_pieces.Add(Piece.Create(piece_root, PieceGenerator.Pop(color_below(x, y)), x, y));
		}
		if (new_pieces.Count == 0)
			return;
		Player.pieceCount += new_pieces.Count;
		count_boxes();
		if (GameParam.IsPoppedBomb(Player.stage, GameParam.PuzzleLv(Piece.zipCountMax), Piece.bombCount, PuzzleStatus.boxs)) {
			Piece bomb = (Piece)new_pieces.Pop(rand(new_pieces.Count));
			bomb.ChangeColor(BasicPiece.NameToIndex(BOMB_NAMES[rand(BOMB_NAMES.Length)]));
		}
		if (new_pieces.Count > 0 && GameParam.IsPoppedBox(new_pieces.Count)) {
			Piece box = (Piece)new_pieces[rand(new_pieces.Count)];
			box.ChangeColor(BasicPiece.BOX0_COLOR_INDEX);
		}
	}

	protected int color_below(int x, int y)
	{
		Piece piece = Piece.Find(x, y - 1);
		return piece ? piece.colorIndex : -1;
	}

	/// <summary>
	/// PuzzleStatus.boxs holds the boxes on the board by grade, which raise the bomb chance.
	/// </summary>
	protected void count_boxes()
	{
		int[] counts = new int[3];
		foreach (Piece piece in Piece.FindAll()) {
			if (piece.isBox)
				counts[piece.boxGrade]++;
		}
		PuzzleStatus.boxs.Clear();
		foreach (int count in counts)
			PuzzleStatus.boxs.Add(count);
	}

	/// <summary>
	/// Stacks in the top row are lost by the next bottom-up; their warning is renewed whenever
	/// the set changes.
	/// </summary>
	protected void update_warning()
	{
		List pieces = new List();
		for (int x = 0; x < BasicPiece.MAXX; x++) {
			Piece piece = Piece.Find(x, BasicPiece.MAXY - 1);
			if (piece && piece.zipCount >= GameParam.warningStackSize)
				pieces.Add(piece);
		}
		if (pieces.Count == warning_pieces.Count) {
			bool same = true;
			foreach (object piece in pieces) {
				if (!warning_pieces.Contains(piece))
					same = false;
			}
			if (same)
				return;
		}
		if (warning_pieces.Count > 0)
			push_event("LostWarningEnd", null, null);
		if (pieces.Count > 0)
			push_event("LostWarning", "pieces", pieces);
		warning_pieces = pieces;
	}

	protected void push_event(string name, string key, object value)
	{
		Hash h = new Hash();
		h.Add("name", name);
		if (key != null)
			h.Add(key, value);
		PuzzleEvent.Push(h);
	}

	[Serializable]
	protected class Connection
	{
		public PieceConnectAnim anim;
		public Piece a;
		public Piece b;
	}
}
