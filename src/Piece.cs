/*
 * Keeps the board as a static flattened grid of pieces, with counters for occupied slots, moving
 * pieces and deleting pieces. Each piece runs a per-frame state machine in Update, driven by mode
 * and by mode_timer, which SetMode resets to zero. chain_pieces flood-fills same-color neighbours
 * through match_around and ChainStep, and Collect and Zip act only on groups of three or more.
 * Damage moves a piece to Matched and arms is_fire. The next Update fires any bomb, and the
 * Matched branch then pushes a BrokePiece event, enters Deleting and destroys the object.
 * __finalize__ removes the piece from the grid and settles the counters exactly once.
 */
using System;
using System.Collections;
using Boo.Lang;
using UnityEngine;
using Object=UnityEngine.Object;

[Serializable]
public partial class Piece : BasicPiece
{
	/// <summary>
	/// Count of occupied slots. piece_buffer_add raises it and piece_buffer_clear lowers it, so a
	/// move through SetLine (clear, then add) leaves it unchanged.
	/// </summary>
	[NonSerialized]
	protected static int _count = 0;

	public static int count
	{
		get
		{
			return _count;
		}
	}

	/// <summary>
	/// Changes only when set_moving flips is_moving, so it equals the number of pieces currently in
	/// a move animation.
	/// </summary>
	[NonSerialized]
	protected static int moving_count = 0;

	public static int movingCount
	{
		get
		{
			return moving_count;
		}
	}

	/// <summary>
	/// Raised by SetMode when a piece enters Deleting or DelayedDeleting from any other mode, and
	/// lowered by __finalize__ if the piece is still deleting.
	/// </summary>
	[NonSerialized]
	protected static int deleting_count = 0;

	public static int deletingCount
	{
		get
		{
			return deleting_count;
		}
	}

	/// <summary>
	/// Each read rescans the whole board and builds a temporary list, so the cost grows with board
	/// size.
	/// </summary>
	public static int damagingCount
	{
		get
		{
			return ((ICollection)new List(new DamagedPieces())).Count;
		}
	}

	public static int unstableCount
	{
		get
		{
			return ((ICollection)new List(new ActivePieces())).Count;
		}
	}

	public static int normalCount
	{
		get
		{
			return ((ICollection)new List(new NonBombPieces())).Count;
		}
	}

	public static int bombCount
	{
		get
		{
			return ((ICollection)new List(new BombPieceGenerator())).Count;
		}
	}

	/// <summary>
	/// Starts at 0, so an empty board reports 0.
	/// </summary>
	public static int zipCountMax
	{
		get
		{
			int result = 0;
			int i = 0;
			Piece[] pieces = FindAll();
			int length = pieces.Length;
			for (; i < length; i++)
			{
				Piece piece = pieces[i];
				if (piece.zipCount > result)
				{
					result = piece.zipCount;
				}
			}
			return result;
		}
	}

	/// <summary>
	/// The board grid is flattened row-major: slot = x + MAXX * y, so (2,3) with MAXX 8 lands at
	/// 26. Sized for 100 rows.
	/// </summary>
	[NonSerialized]
	protected static Piece[] piece_buffer = new Piece[BasicPiece.MAXX * 100];

	/// <summary>
	/// Number of bombs damaged since the last ResetBurstBombCount; achievement_chained_bombs passes
	/// it to Achievement.ChaindBombs.
	/// </summary>
	[NonSerialized]
	protected static int burst_bomb_count = 0;

	public static void ResetBurstBombCount()
	{
		burst_bomb_count = 0;
	}

	public static void UpdateZipCountAll()
	{
		int i = 0;
		Piece[] pieces = FindAll();
		int length = pieces.Length;
		for (; i < length; i++)
		{
			Piece piece = pieces[i];
			piece.update_zip_count_text();
		}
	}

	/// <summary>
	/// idx arrives boxed and is matched through the capture object by runtime equality, not by
	/// reference.
	/// </summary>
	public static int CountByColorIndex(object idx)
	{
		ColorIndexCapture capture = new ColorIndexCapture();
		capture.color_index = idx;
		return ((ICollection)new List(new ColorIndexPieceGenerator(capture))).Count;
	}

	/// <summary>
	/// The piece starts three cell widths away from its target along negative y, so the move that
	/// SetLine starts animates it into its cell.
	/// </summary>
	public static Piece Create(BaconPlain root, int color_index, int x, int y)
	{
		return CreateWithOffset(root, color_index, x, y, new Vector3(0, ((float)(BasicPiece.WIDTH * 3))*-1, 0));
	}

	/// <summary>
	/// Init places the piece at its target plus the offset before SetLine runs, so a larger offset
	/// gives a longer move_duration.
	/// </summary>
	public static Piece CreateWithOffset(BaconPlain root, int color_index, int x, int y, Vector3 offset)
	{
		string texname = BasicPiece.texture_name(color_index);
		Piece piece = Create(root, texname);
		piece.Init(color_index, x, y, offset);
		return piece;
	}

	public static Piece Create(string texname)
	{
		return Create(BaconPlain.root(), texname);
	}

	public static Piece Create(BaconPlain parent, string texname)
	{
		return (Piece)BaconTexture.Create(parent, texname, typeof(Piece));
	}

	/// <summary>
	/// Returns null for any cell outside MAXX by MAXY; piece_buffer_get itself does no bounds
	/// check.
	/// </summary>
	public static Piece Find(int x, int y)
	{
		return x >= 0 && x < BasicPiece.MAXX && y >= 0 && y < BasicPiece.MAXY ? piece_buffer_get(x, y) : null;
	}

	/// <summary>
	/// Returns a snapshot array, so callers can change the grid while they loop over the result.
	/// </summary>
	public static Piece[] FindAll()
	{
		return (Piece[])Boo.Lang.Builtins.array(typeof(Piece), new AllPieceGenerator());
	}

	public static Piece[] FindAllAlmighy()
	{
		return (Piece[])Boo.Lang.Builtins.array(typeof(Piece), new AlmightyPieceGenerator(null));
	}

	public static GameObject[] FindGameObjects()
	{
		return GameObject.FindGameObjectsWithTag("Piece");
	}

	/// <summary>
	/// Lowers _count even if the slot was already empty, so only an owner should call it;
	/// is_member_piece_buffer guards this in SetLine and __finalize__. NormalizeArrayIndex follows
	/// Boo's rule that a negative index counts from the end of the array.
	/// </summary>
	public static void piece_buffer_clear(int x, int y)
	{
		Piece[] buffer = piece_buffer;
		buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(buffer, x + BasicPiece.MAXX * y)] = null;
		_count = _count - 1;
	}

	/// <summary>
	/// Overwrites the slot without checking it, and raises _count every time.
	/// </summary>
	public static void piece_buffer_add(int x, int y, Piece piece)
	{
		Piece[] buffer = piece_buffer;
		buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(buffer, x + BasicPiece.MAXX * y)] = piece;
		_count = _count + 1;
	}

	public static Piece piece_buffer_get(int x, int y)
	{
		Piece[] buffer = piece_buffer;
		return buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(buffer, x + BasicPiece.MAXX * y)];
	}

	/// <summary>
	/// Swaps the two slots only; _count stays the same, and the pieces' own line_x/line_y are
	/// updated by Swap, not here.
	/// </summary>
	public static void piece_buffer_swap(int x0, int y0, int x1, int y1)
	{
		Piece tmp = piece_buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(piece_buffer, x0 + BasicPiece.MAXX * y0)];
		piece_buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(piece_buffer, x0 + BasicPiece.MAXX * y0)] = piece_buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(piece_buffer, x1 + BasicPiece.MAXX * y1)];
		piece_buffer[Boo.Lang.Runtime.RuntimeServices.NormalizeArrayIndex(piece_buffer, x1 + BasicPiece.MAXX * y1)] = tmp;
	}

	/// <summary>
	/// True in Idle, PreZipping, Zipped, Matched or Damaged while not moving; unlike isReady it
	/// still allows a piece that is swapping.
	/// </summary>
	public bool canMatch
	{
		get
		{
			bool result = mode == PieceMode.Idle;
			if (!(result))
			{
				result = mode == PieceMode.PreZipping;
			}
			if (!(result))
			{
				result = mode == PieceMode.Zipped;
			}
			if (!(result))
			{
				result = mode == PieceMode.Matched;
			}
			if (!(result))
			{
				result = mode == PieceMode.Damaged;
			}
			if (result)
			{
				result = !(is_moving);
			}
			return result;
		}
	}

	/// <summary>
	/// Marks that this piece owns a slot, so the slot is cleared at most once per SetLine or
	/// __finalize__.
	/// </summary>
	protected bool is_member_piece_buffer = false;
	/// <summary>
	/// Stays UnInitialized until Init calls SetLine, which sets Idle.
	/// </summary>
	protected PieceMode mode = PieceMode.UnInitialized;
	/// <summary>
	/// Seconds since the last SetMode. Update adds dt at the end of a frame and not at all during a
	/// wait, so the first active frame in a mode sees exactly 0; the Damaged branch relies on this.
	/// </summary>
	protected float mode_timer = 0f;
	protected bool is_moving = false;
	protected bool is_swaping = false;
	/// <summary>
	/// While positive, Update only counts it down and returns. This delays bomb firing, damage
	/// effects, color changes and delayed deletes.
	/// </summary>
	protected float wait_time = 0f;

	public bool isPacked
	{
		get
		{
			return is_packed;
		}
		set
		{
			is_packed = value;
		}
	}

	/// <summary>
	/// When set, Update reloads the texture once after any wait.
	/// </summary>
	protected bool change_texture = false;
	/// <summary>
	/// Set by Damage; the next active Update consumes it to fire bombs and damage neighbouring
	/// saboteurs.
	/// </summary>
	protected bool is_fire = false;
	protected bool is_shining = false;

	public bool isShining
	{
		get
		{
			return is_shining;
		}
	}

	/// <summary>
	/// Created on first AddEffect; shift_effects hands the list to push_broke_event and resets it
	/// to null.
	/// </summary>
	protected List<string> effects = null;
	protected List<Hash> side_effects = null;
	protected bool is_packed = false;
	/// <summary>
	/// Flash sets this to 4π and Update removes 4π per second, so a flash lasts one second. The
	/// brightness 1.28 - 0.28·cos(t) goes from 1 up to 1.56 and back twice.
	/// </summary>
	protected float flash_timer = 0;

	public bool isIdle
	{
		get
		{
			return mode == PieceMode.Idle;
		}
	}

	/// <summary>
	/// Stricter than canMatch: it excludes Matched and Damaged, and it also excludes swapping.
	/// </summary>
	public bool isReady
	{
		get
		{
			bool result = mode == PieceMode.Idle;
			if (!(result))
			{
				result = mode == PieceMode.PreZipping;
			}
			if (!(result))
			{
				result = mode == PieceMode.Zipped;
			}
			if (result)
			{
				result = !(is_moving);
			}
			if (result)
			{
				result = !(is_swaping);
			}
			return result;
		}
	}

	public bool isPreZipping
	{
		get
		{
			return mode == PieceMode.PreZipping;
		}
	}

	/// <summary>
	/// Damage skips busy pieces, and the bomb triggers never target them.
	/// </summary>
	public bool isBusy
	{
		get
		{
			bool result = isMatched;
			if (!(result))
			{
				result = isDamaged;
			}
			if (!(result))
			{
				result = is_deleting;
			}
			return result;
		}
	}

	public bool isTouching
	{
		get
		{
			return mode == PieceMode.Touching;
		}
	}

	public bool isMatched
	{
		get
		{
			return mode == PieceMode.Matched;
		}
	}

	public bool isDamaged
	{
		get
		{
			return mode == PieceMode.Damaged;
		}
	}

	public bool isMoving
	{
		get
		{
			return is_moving;
		}
	}

	public bool isSwaping
	{
		get
		{
			return is_swaping;
		}
	}

	public bool is_deleting
	{
		get
		{
			bool result = mode == PieceMode.Deleting;
			if (!(result))
			{
				result = mode == PieceMode.DelayedDeleting;
			}
			return result;
		}
	}

	public bool isChangingColor
	{
		get
		{
			return mode == PieceMode.ChangingColor;
		}
	}

	public bool isUpdatingZipCount
	{
		get
		{
			return mode == PieceMode.UpdatingZipCount;
		}
	}

	public Vector3 targetPosition
	{
		get
		{
			return target_position();
		}
	}

	/// <summary>
	/// destroy_gameobject has already run __finalize__ and set BeforeDestroy, so this second
	/// __finalize__ finds no slot to clear and no deleting count to lower.
	/// </summary>
	public void OnDestroy()
	{
		__finalize__();
		mode = PieceMode.Destroyed;
		Object.Destroy(((Component)this).gameObject);
	}

	public void shine(bool on)
	{
		is_shining = on;
		shine_text(on);
	}

	/// <summary>
	/// Turns the zip text yellowish when on and white when off; does nothing if no text has been
	/// created.
	/// </summary>
	public void shine_text(bool on)
	{
		if ((bool)zip_text)
		{
			if (on)
			{
				((BaconPlain)zip_text).color = new Color(1f, 1f, 0.3333f);
			}
			else
			{
				((BaconPlain)zip_text).color = Color.white;
			}
		}
	}

	public void Flash()
	{
		flash_timer = Mathf.PI * 4f;
	}

	public Piece FindByOffset(int ox, int oy)
	{
		return Find(line_x + ox, line_y + oy);
	}

	/// <summary>
	/// The old slot is cleared with line_x/line_y as they stand before base.SetLine runs, so this
	/// order matters. set_moving then measures the distance to the new cell. A Zipped piece keeps
	/// its mode so its zip animation can finish.
	/// </summary>
	public override void SetLine(int x, int y)
	{
		if (is_member_piece_buffer)
		{
			piece_buffer_clear(line_x, line_y);
		}
		piece_buffer_add(x, y, this);
		is_member_piece_buffer = true;
		base.SetLine(x, y);
		set_moving(true);
		if (mode != PieceMode.Zipped)
		{
			SetMode(PieceMode.Idle);
		}
	}

	/// <summary>
	/// Exchanges grid slots and coordinates directly without SetLine, so _count and mode stay the
	/// same; both pieces start a 0.5 s swap animation.
	/// </summary>
	public void Swap(Piece piece)
	{
		int other_line_x = piece.lineX;
		int other_line_y = piece.lineY;
		piece_buffer_swap(line_x, line_y, other_line_x, other_line_y);
		piece.line_x = line_x;
		piece.line_y = line_y;
		piece.set_swaping(true);
		line_x = other_line_x;
		line_y = other_line_y;
		set_swaping(true);
	}

	public bool Match(int other)
	{
		return color_index == other;
	}

	/// <summary>
	/// If other is null or destroyed, it returns other itself, which ToBool reads as false;
	/// otherwise it returns a boxed bool.
	/// </summary>
	public object Match(Piece other)
	{
		return !(bool)other ? (object)other : Match(other.colorIndex);
	}

	/// <summary>
	/// Checks only the lower board edge (MAXY) here; Find rejects every other out-of-range cell.
	/// </summary>
	public Piece MatchByOffset(int ox, int oy)
	{
		if (line_y + oy >= BasicPiece.MAXY)
		{
			return null;
		}
		Piece piece = Find(line_x + ox, line_y + oy);
		return (bool)piece && Boo.Lang.Runtime.RuntimeServices.ToBool(piece.Match(this)) ? piece : null;
	}

	/// <summary>
	/// Changes only the texture and leaves color_index alone, so matching still uses the old color
	/// and ResetLightning can restore the texture.
	/// </summary>
	public void ChangeToLightning()
	{
		is_lightning = true;
		SetTexture(BasicPiece.texture_name(BasicPiece.LIGHTNING_COLOR_INDEX));
	}

	public void ResetLightning()
	{
		if (isLightning)
		{
			is_lightning = false;
			SetTexture(BasicPiece.texture_name(color_index));
		}
	}

	public void ChangeColor(int new_color_index)
	{
		ChangeColor(0f, new_color_index);
	}

	/// <summary>
	/// color_index changes at once, so matching sees the new color even while the texture waits.
	/// With a wait, the ChangingColor branch swaps the texture on the first Update after the wait.
	/// </summary>
	public void ChangeColor(float wait_time, int new_color_index)
	{
		color_index = new_color_index;
		if (!(wait_time <= 0))
		{
			this.wait_time = wait_time;
			SetMode(PieceMode.ChangingColor);
		}
		else
		{
			SetTexture(BasicPiece.texture_name(color_index));
		}
		shine(false);
	}

	/// <summary>
	/// The text is a child of the piece, drawn 0.1 in front of it and rotated -45 degrees.
	/// </summary>
	public void create_zip_text()
	{
		zip_text = BaconText.Create(this, "0");
		((Component)zip_text).gameObject.layer = LayerMask.NameToLayer("Piece");
		((BaconPlain)zip_text).SetPosition(new Vector3(0, 0, -0.1f));
		zip_text.fontSize = 64;
		zip_text.textMesh.fontStyle = FontStyle.Bold;
		((Component)zip_text).transform.localScale = Vector3.one;
		((Component)zip_text).transform.localRotation = Quaternion.Euler(0, 0, -45);
		zip_text.anchor = TextAnchor.MiddleCenter;
	}

	protected BaconText zip_text = null;
	protected int zip_count = 1;

	public int zipCount
	{
		get
		{
			return zip_count;
		}
		set
		{
			zip_count = value;
			update_zip_count_text();
		}
	}

	protected bool zip_count_updated = false;
	protected float pre_zip_floating = 0f;
	protected float pre_zip_rotation = 0f;
	protected bool is_counted_score = false;

	/// <summary>
	/// Groups under three return an empty list and leave zip_count alone. Otherwise this piece
	/// absorbs the bonus plus every other member's zipCount, and the others are damaged with
	/// "stack". Example: three pieces with zip 1 and bonus 2 give 1+2+1+1 = 5. The field is written
	/// directly so the text waits for the Zipped animation.
	/// </summary>
	public List Zip(int bonus)
	{
		List pieces = chain_pieces(new List());
		if (((ICollection)(pieces)).Count < 3)
		{
			return new List();
		}
		zip_count = zip_count + bonus;
		foreach (object element in ((Boo.Lang.List<object>)pieces))
		{
			object item = element;
			if (!(item is Piece))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Piece));
			}
			Piece piece = (Piece)item;
			if (piece != this)
			{
				zip_count = zip_count + piece.zipCount;
				piece.Damage(7, "stack", this);
			}
		}
		zip_count_updated = false;
		SetMode(PieceMode.Zipped);
		return pieces;
	}

	/// <summary>
	/// Picks a float distance of 20 to 30 and a tilt of 5 to 30 degrees with a random sign; Update
	/// eases both in over 0.3 s.
	/// </summary>
	public void PreZipping()
	{
		pre_zip_floating = UnityEngine.Random.Range(20f, 30f);
		pre_zip_rotation = UnityEngine.Random.Range(5f, 30f) * (UnityEngine.Random.Range(0f, 1f) >= 0.5f ? 1f : -1f);
		SetMode(PieceMode.PreZipping);
	}

	/// <summary>
	/// set_moving(true) animates the piece back from its lifted position, but only if it was not
	/// already moving.
	/// </summary>
	public void CancelPreZipping()
	{
		set_moving(true);
		SetMode(PieceMode.Idle);
	}

	/// <summary>
	/// The new count is shown when UpdatingZipCount reaches 0.1 s, after any wait.
	/// </summary>
	public void SetZipCount(float wait_time, uint count)
	{
		zip_count = (int)count;
		this.wait_time = wait_time;
		SetMode(PieceMode.UpdatingZipCount);
	}

	/// <summary>
	/// box0 becomes box1 and box1 becomes box2, and zip_count is divided by 3 with integer division
	/// at each step (10 becomes 3); other pieces are unchanged.
	/// </summary>
	public void box_upgrade()
	{
		if (IsA("box0"))
		{
			ChangeColor(BasicPiece.NameToIndex("box1"));
			zip_count = zip_count / 3;
		}
		else if (IsA("box1"))
		{
			ChangeColor(BasicPiece.NameToIndex("box2"));
			zip_count = zip_count / 3;
		}
	}

	/// <summary>
	/// Boxes show their raw count, swords show attack damage from the stack score and Player.atk,
	/// and all other pieces show the stack score.
	/// </summary>
	public int zipScore
	{
		get
		{
			return isBox ? zip_count : isSword ? GameParam.AttackDamage(GameParam.Stack2Score(zip_count), Player.atk) : GameParam.Stack2Score(zip_count);
		}
	}

	/// <summary>
	/// Does nothing when zip_count is 1 or less, or for boxes, and leaves any existing text as it
	/// is. The font shrinks with the length of the formatted text, commas included: 1 character
	/// gives 90, 2 give 59, 3 give 40, and "1,234" (5 characters) gives 161/5 = 32.
	/// </summary>
	public void update_zip_count_text()
	{
		double two_digit_size = 59.5d;
		double three_digit_size = 40.25d;
		if (zip_count > 1 && !isBox)
		{
			int score = zipScore;
			string text = string.Format("{0:#,0}", new object[]
			{
				score
			});
			int digit = text.Length;
			if (!(bool)zip_text)
			{
				create_zip_text();
			}
			if (digit == 1)
			{
				zip_text.fontSize = 90;
			}
			else if (digit == 2)
			{
				zip_text.fontSize = (int)two_digit_size;
			}
			else if (digit == 3)
			{
				zip_text.fontSize = (int)three_digit_size;
			}
			else
			{
				zip_text.fontSize = (int)(161d / text.Length);
			}
			zip_text.text = text;
			((Component)zip_text).transform.localScale = Vector3.one;
		}
	}

	/// <summary>
	/// Checks the four orthogonal neighbours (left, right, next row, previous row) and calls func
	/// for each one of the same color.
	/// </summary>
	public void match_around(CompilerGenerated.PieceCallback func)
	{
		foreach (object element in ((Boo.Lang.List<object>)new List(new object[]
		{
			new List(new object[]
			{
				-1,
				0
			}),
			new List(new object[]
			{
				1,
				0
			}),
			new List(new object[]
			{
				0,
				1
			}),
			new List(new object[]
			{
				0,
				-1
			})
		})))
		{
			object item = element;
			if (!(item is List))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(List));
			}
			List offset = (List)item;
			int ox = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Boo.Lang.List<object>)offset)[0]);
			int oy = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Boo.Lang.List<object>)offset)[1]);
			Piece around = MatchByOffset(ox, oy);
			if ((bool)around)
			{
				func.Invoke(around);
			}
		}
	}

	/// <summary>
	/// Bombs never start a collection. For a group of three or more, every member, this piece
	/// included, is damaged with the given mode and origin.
	/// </summary>
	public List Collect(string eff_mode, Piece eff_origin)
	{
		if (isBomb)
		{
			return new List();
		}
		List pieces = chain_pieces(new List());
		if (((ICollection)(pieces)).Count < 3)
		{
			return new List();
		}
		foreach (object element in ((Boo.Lang.List<object>)pieces))
		{
			object item = element;
			if (!(item is Piece))
			{
				item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(Piece));
			}
			Piece piece = (Piece)item;
			piece.Damage(7, eff_mode, eff_origin);
		}
		return pieces;
	}

	/// <summary>
	/// Returns the group size without damaging anything and with no threshold; bombs and saboteurs
	/// report 0.
	/// </summary>
	public int PreCollect()
	{
		return ((ICollection)(PreCollectList())).Count;
	}

	public List PreCollectList()
	{
		return isBomb || isSaboteur ? new List() : chain_pieces(new List());
	}

	/// <summary>
	/// Square of zipCount, so a zip of 3 scores 9.
	/// </summary>
	public int score
	{
		get
		{
			return zipCount * zipCount;
		}
	}

	/// <summary>
	/// Each group that contains a sword or box is scored once; is_counted_score stops later members
	/// from rescanning it. A sword shines when the group has three or more members and AttackDamage
	/// of the group total reaches border. Example: zips 2, 2 and 1 give 4+4+1 = 9. A sword that
	/// does not shine still lights its text if its own score reaches border. A box shines whenever
	/// its group has three or more members.
	/// </summary>
	public static void Shine(int border, float atk)
	{
		int index = 0;
		Piece[] all = FindAll();
		int length = all.Length;
		for (; index < length; index++)
		{
			Piece piece = all[index];
			if (piece.is_counted_score || !piece.isSword && !piece.isBox)
			{
				continue;
			}
			List pieces = piece.chain_pieces(new List());
			int total_score = 0;
			foreach (object element_0 in ((Boo.Lang.List<object>)pieces))
			{
				object item_0 = element_0;
				if (!(item_0 is Piece))
				{
					item_0 = Boo.Lang.Runtime.RuntimeServices.Coerce(item_0, typeof(Piece));
				}
				Piece p = (Piece)item_0;
				total_score = total_score + p.score;
				p.is_counted_score = true;
			}
			foreach (object element_1 in ((Boo.Lang.List<object>)pieces))
			{
				object item_1 = element_1;
				if (!(item_1 is Piece))
				{
					item_1 = Boo.Lang.Runtime.RuntimeServices.Coerce(item_1, typeof(Piece));
				}
				Piece p = (Piece)item_1;
				if (p.isSword)
				{
					bool reached = ((ICollection)(pieces)).Count >= 3;
					if (reached)
					{
						reached = GameParam.AttackDamage(total_score, atk) >= border;
					}
					bool shined = reached;
					p.shine(shined);
					if (!(shined) && GameParam.AttackDamage(p.score, atk) >= border)
					{
						p.shine_text(true);
					}
				}
				else
				{
					p.shine(((ICollection)(pieces)).Count >= 3);
				}
			}
		}
		// Clears every flag so the next call scores all groups again.
		int reset_index = 0;
		Piece[] counted = FindAll();
		int reset_length = counted.Length;
		for (; reset_index < reset_length; reset_index++)
		{
			Piece piece = counted[reset_index];
			piece.is_counted_score = false;
		}
	}

	/// <summary>
	/// Depth-first flood fill. The Contains check stops revisits, so the search ends, and the list
	/// keeps visit order starting with this piece. The shared list travels through ChainCollector
	/// and ChainStep into each match_around callback.
	/// </summary>
	public List chain_pieces(List pieces)
	{
		ChainCollector collector = new ChainCollector();
		collector.Collected = pieces;
		if (((Boo.Lang.List<object>)collector.Collected).Contains(this))
		{
			return collector.Collected;
		}
		((Boo.Lang.List<object>)collector.Collected).Add(this);
		match_around(new CompilerGenerated.PieceCallback(new ChainStep(collector).Invoke));
		return collector.Collected;
	}

	/// <summary>
	/// Returns null when no effect was added.
	/// </summary>
	public List<string> shift_effects()
	{
		List<string> shifted = effects;
		effects = null;
		return shifted;
	}

	public List<Hash> shift_side_effects()
	{
		List<Hash> shifted = side_effects;
		side_effects = null;
		return shifted;
	}

	public void Damage(int v, string effect_mode, Piece effect_origin)
	{
		Damage(v, 0f, effect_mode, effect_origin);
	}

	/// <summary>
	/// The wait and effect fields are written before the busy check, so a busy piece still takes
	/// the new values. Otherwise the piece turns Matched with is_fire set. After the wait, Update
	/// fires bombs and saboteur damage, pushes BrokePiece, enters Deleting and destroys the object
	/// 0.1 s later.
	/// </summary>
	public void Damage(int v, float wait_time, string effect_mode, Piece effect_origin)
	{
		this.wait_time = wait_time;
		this.effect_mode = effect_mode;
		this.effect_origin = effect_origin;
		if (isBusy)
		{
			MonoBehaviour.print("this piece is damaged!");
		}
		else
		{
			SetMode(PieceMode.Matched);
			is_fire = true;
			if (isBomb)
			{
				achievement_chained_bombs();
			}
			else
			{
				achievement_lost_stacked_piece(effect_mode);
			}
		}
	}

	public void achievement_chained_bombs()
	{
		burst_bomb_count = burst_bomb_count + 1;
		Achievement.ChaindBombs(burst_bomb_count);
	}

	/// <summary>
	/// Only these four modes count; "stack" from Zip and "saboteur" do not.
	/// </summary>
	public void achievement_lost_stacked_piece(string effect_mode)
	{
		if (effect_mode == "lightning" || effect_mode == "burst" || effect_mode == "explosion" || effect_mode == "skill")
		{
			Achievement.LostStackedPiece(zipScore);
		}
	}

	/// <summary>
	/// Reported as mode and origin in the BrokePiece event.
	/// </summary>
	protected string effect_mode = null;
	protected Piece effect_origin = null;
	protected float scale = 1f;
	protected float rotation = 0f;
	protected float move_time = 0f;
	protected float move_duration = 0f;
	protected Vector3 move_start_position = Vector3.zero;

	/// <summary>
	/// Only non-saboteurs spread this damage. Neighbouring saboteurs wait 0.05 s, and when they
	/// fire they do not pass damage on.
	/// </summary>
	public void damage_saboteur()
	{
		if (!(isSaboteur))
		{
			foreach (object element in ((Boo.Lang.List<object>)new List(new object[]
			{
				new List(new object[]
				{
					-1,
					0
				}),
				new List(new object[]
				{
					1,
					0
				}),
				new List(new object[]
				{
					0,
					1
				}),
				new List(new object[]
				{
					0,
					-1
				})
			})))
			{
				object item = element;
				if (!(item is List))
				{
					item = Boo.Lang.Runtime.RuntimeServices.Coerce(item, typeof(List));
				}
				List offset = (List)item;
				int ox = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Boo.Lang.List<object>)offset)[0]);
				int oy = Boo.Lang.Runtime.RuntimeServices.UnboxInt32(((Boo.Lang.List<object>)offset)[1]);
				if (line_y + oy < BasicPiece.MAXY)
				{
					Piece around = Find(line_x + ox, line_y + oy);
					if ((bool)around && around.isSaboteur)
					{
						around.Damage(1, 0.05f, "saboteur", this);
					}
				}
			}
		}
	}

	/// <summary>
	/// deleting_count is raised only on entry from a non-deleting mode, so Deleting to
	/// DelayedDeleting is not counted twice; every call restarts mode_timer.
	/// </summary>
	public void SetMode(PieceMode mode)
	{
		bool was_deleting = is_deleting;
		this.mode = mode;
		if (is_deleting && !(was_deleting))
		{
			deleting_count = deleting_count + 1;
		}
		mode_timer = 0;
	}

	public void AddEffect(string name)
	{
		if (effects == null)
		{
			effects = new List<string>();
		}
		effects.Add(name);
	}

	public void AddSideEffect(Hash @params)
	{
		if (side_effects == null)
		{
			side_effects = new List<Hash>();
		}
		side_effects.Add(@params);
	}

	/// <summary>
	/// position is set before SetLine so set_moving measures the move from the spawn point to the
	/// cell.
	/// </summary>
	public void Init(int color_index, int x, int y, Vector3 offset)
	{
		tag = "Piece";
		((Component)this).gameObject.layer = LayerMask.NameToLayer("Piece");
		this.color_index = color_index;
		position = target_position(x, y) + offset;
		((BaconPlain)this).SetPosition(position);
		SetLine(x, y);
	}

	/// <summary>
	/// Order per frame: the wait gate, the texture refresh, then exactly one of firing, swapping or
	/// moving, then the mode branch, the color blend, the transforms and the timer. A frame that
	/// fires a bomb skips movement.
	/// </summary>
	public new void Update()
	{
		if (!(wait_time <= 0))
		{
			wait_time -= BaconMonoBehaviour.dt;
			return;
		}
		if (change_texture)
		{
			SetTexture(BasicPiece.texture_name(color_index));
			change_texture = false;
		}
		if (is_fire)
		{
			trigger_bom();
			damage_saboteur();
			is_fire = false;
		}
		else if (is_swaping)
		{
			move_to_swap_target();
		}
		else if (is_moving)
		{
			move_to_target();
		}
		if (mode == PieceMode.Idle)
		{
			if (scale != 1)
			{
				scale += ((1f - scale) * 12f) * BaconMonoBehaviour.dt;
			}
			if (rotation != 1f)
			{
				rotation += ((0 - rotation) * 12f) * BaconMonoBehaviour.dt;
			}
			z = target_position().z;
		}
		else if (mode == PieceMode.Touching)
		{
			scale = 1.5f;
			z = target_position().z - 1;
		}
		else if (mode == PieceMode.PreZipping)
		{
			// a ramps from 0 to 1 over 0.3 s; at 0.15 s with a float of 25 the piece sits 12.5
			// below its target.
			float a = Mathf.Min(1.0f, mode_timer / 0.3f);
			position = target_position() + new Vector3(0, -pre_zip_floating, 0) * a;
			rotation = pre_zip_rotation * a;
			((BaconPlain)this).SetPosition(position);
		}
		else if (mode == PieceMode.Zipped)
		{
			// For the first 0.32 s the scale eases back to 1. The box upgrade and text refresh
			// then run once. Scale rises linearly from 1 to 1.75 over 0.1 s, bounces down by 0.75
			// over the next 0.3 s, and the piece returns to Idle at about 0.72 s.
			if (mode_timer >= 0.32f)
			{
				if (!zip_count_updated)
				{
					zip_count_updated = true;
					box_upgrade();
					update_zip_count_text();
				}
				float bounceTime = mode_timer - 0.32f;
				if (bounceTime < 0.4f)
				{
					if (bounceTime >= 0.1f)
					{
						scale = UITweener.easeOutBounce(bounceTime - 0.1f, 1.75f, -0.75f, 0.30f);
					}
					else
					{
						scale = 1f + (0.75f * (bounceTime / 0.1f));
					}
				}
				else
				{
					scale = 1f;
					SetMode(PieceMode.Idle);
				}
			}
			else
			{
				scale += ((1f - scale) * 12f) * BaconMonoBehaviour.dt;
			}
		}
		else if (mode == PieceMode.Damaged)
		{
			// mode_timer is 0 only on the first active frame in this mode. The scale then grows
			// from 0.5 at 2 per second, reaching 1 and Idle after 0.25 s.
			if (mode_timer == 0)
			{
				push_broke_event();
				scale = 0.5f;
			}
			scale += BaconMonoBehaviour.dt * 2;
			if (scale >= 1)
			{
				scale = 1;
				SetMode(PieceMode.Idle);
			}
		}
		else if (mode == PieceMode.Matched)
		{
			// Lasts one frame: event, scale 0, then Deleting, which destroys the object once 0.1 s
			// have passed.
			push_broke_event();
			scale = 0;
			SetMode(PieceMode.Deleting);
		}
		else if (mode == PieceMode.Deleting)
		{
			if (mode_timer >= 0.1f)
			{
				destroy_gameobject();
			}
		}
		else if (mode == PieceMode.DelayedDeleting)
		{
			// Reached only after the delete wait has run out, because of the early return at the
			// top.
			push_broke_event();
			destroy_gameobject();
		}
		else if (mode == PieceMode.ChangingColor)
		{
			SetTexture(BasicPiece.texture_name(color_index));
			SetMode(PieceMode.Idle);
		}
		// Each frame closes the gap to the target color by speed·dt; UpdatingZipCount and flashing
		// blend faster.
		float speed = 8f;
		Color color;
		if (mode == PieceMode.UpdatingZipCount)
		{
			speed = 16f;
			color = Color.white * 2;
			if (mode_timer >= 0.1f)
			{
				update_zip_count_text();
				SetMode(PieceMode.Idle);
			}
		}
		else if (flash_timer > 0 && !(isBox))
		{
			float flash_strength = 0.28f;
			color = Color.white * (1f + flash_strength - (Mathf.Cos(flash_timer) * flash_strength));
			flash_timer -= (Mathf.PI * 4) * BaconMonoBehaviour.dt;
			speed = 10f;
		}
		else if (is_shining)
		{
			// sin at 12 rad/s makes the multiplier swing between 1 and 2.
			color = Color.white * (1f + ((Mathf.Sin(Time.time * 12f) + 1f) * 0.5f));
		}
		else
		{
			color = Color.white;
		}
		this.color = this.color + (color - this.color) * speed * BaconMonoBehaviour.dt;
		((Component)this).transform.localScale = Vector3.one * scale;
		((Component)this).transform.localRotation = Quaternion.Euler(0, 0, rotation);
		mode_timer += BaconMonoBehaviour.dt;
	}

	/// <summary>
	/// Each bomb kind damages its area, pushes an event with its name and color, and records the
	/// effect for the later BrokePiece event; a cross bomb runs both line triggers.
	/// </summary>
	public void trigger_bom()
	{
		if (isHLineBom)
		{
			trigger_hline_bom();
			Hash hash = new Hash();
			hash["name"] = "HLineBom";
			hash["color"] = colorIndex;
			PuzzleEvent.Push(hash);
			AddEffect("HLineBom");
		}
		else if (isVLineBom)
		{
			trigger_vline_bom();
			Hash hash = new Hash();
			hash["name"] = "VLineBom";
			hash["color"] = colorIndex;
			PuzzleEvent.Push(hash);
			AddEffect("VLineBom");
		}
		else if (isCrossBom)
		{
			trigger_hline_bom();
			trigger_vline_bom();
			Hash hash = new Hash();
			hash["name"] = "CrossLineBom";
			hash["color"] = colorIndex;
			PuzzleEvent.Push(hash);
			AddEffect("CrossLineBom");
		}
		else if (isSquareBom)
		{
			trigger_square_bom();
			Hash hash = new Hash();
			hash["name"] = "SquareLineBom";
			hash["color"] = colorIndex;
			PuzzleEvent.Push(hash);
			AddEffect("SquareLineBom");
		}
	}

	/// <summary>
	/// Seconds of delay per cell of distance; a target three cells away waits 0.06 s, which makes
	/// the blast ripple outward.
	/// </summary>
	[NonSerialized]
	protected static float BOMB_DELAY = 0.02f;

	/// <summary>
	/// Scans every column of this row. The bomb itself is already Matched, and so busy, and is
	/// skipped.
	/// </summary>
	public void trigger_hline_bom()
	{
		int next = 0;
		int limit = BasicPiece.MAXX;
		if (limit < 0)
		{
			throw new System.ArgumentOutOfRangeException("max");
		}
		while (next < limit)
		{
			int i = next;
			next++;
			Piece target = Find(i, lineY);
			if ((bool)target && !target.isBusy)
			{
				int distance = Mathf.Abs(target.lineX - lineX);
				float wait_time = BOMB_DELAY * distance;
				target.Damage(1, wait_time, "explosion", this);
			}
		}
	}

	/// <summary>
	/// Scans rows 0 through MAXY-2; row MAXY-1 is not reached.
	/// </summary>
	public void trigger_vline_bom()
	{
		int next = 0;
		int limit = BasicPiece.MAXY - 1;
		if (limit < 0)
		{
			throw new System.ArgumentOutOfRangeException("max");
		}
		while (next < limit)
		{
			int i = next;
			next++;
			Piece target = Find(lineX, i);
			if ((bool)target && !target.isBusy)
			{
				int distance = Mathf.Abs(target.lineY - lineY);
				float wait_time = BOMB_DELAY * distance;
				target.Damage(1, wait_time, "explosion", this);
			}
		}
	}

	/// <summary>
	/// Covers the 3×3 block around the piece; the end value is exclusive, and the step is always +1
	/// because the end lies above the start. Rows at MAXY-1 or beyond are skipped, Find rejects the
	/// other edges, and every target waits one BOMB_DELAY.
	/// </summary>
	public void trigger_square_bom()
	{
		int next_y = lineY - 1;
		int end_y = lineY + 2;
		int step_y = 1;
		if (end_y < next_y)
		{
			step_y = -1;
		}
		while (next_y != end_y)
		{
			int i = next_y;
			next_y += step_y;
			int next_x = lineX - 1;
			int end_x = lineX + 2;
			int step_x = 1;
			if (end_x < next_x)
			{
				step_x = -1;
			}
			while (next_x != end_x)
			{
				int x = next_x;
				next_x += step_x;
				Piece target = null;
				if (i < BasicPiece.MAXY - 1)
				{
					target = Find(x, i);
				}
				if ((bool)target && !target.isBusy)
				{
					int distance = 1;
					float wait_time = BOMB_DELAY * distance;
					target.Damage(1, wait_time, "explosion", this);
				}
			}
		}
	}

	/// <summary>
	/// The target is recomputed every frame, so a changed cell shifts the endpoint. Once
	/// move_duration has passed, the piece snaps into place and stops moving.
	/// </summary>
	public void move_to_target()
	{
		Vector3 target_position = this.target_position();
		move_time += BaconMonoBehaviour.dt;
		if (move_time >= move_duration)
		{
			position = target_position;
			set_moving(false);
		}
		else
		{
			Vector3 start_position = move_start_position;
			Vector3 diff_position = target_position - start_position;
			position = start_position + diff_position * UITweener.easeOutBounce(move_time, 0, 1f, move_duration);
		}
		((BaconPlain)this).SetPosition(position);
	}

	/// <summary>
	/// Same timing as move_to_target, but with easeInBack, and it ends by clearing is_swaping.
	/// </summary>
	public void move_to_swap_target()
	{
		Vector3 target_position = this.target_position();
		move_time += BaconMonoBehaviour.dt;
		if (move_time >= move_duration)
		{
			position = target_position;
			set_swaping(false);
		}
		else
		{
			Vector3 start_position = move_start_position;
			Vector3 diff_position = target_position - start_position;
			position = start_position + diff_position * UITweener.easeInBack(move_time, 0, 1f, move_duration);
		}
		((BaconPlain)this).SetPosition(position);
	}

	public Vector3 target_position()
	{
		return target_position(line_x, line_y);
	}

	/// <summary>
	/// Returns the cell center: x grows with the column and y shrinks with the row. With base_x 0
	/// and WIDTH 100, column 2 gives x = 250.
	/// </summary>
	public Vector3 target_position(int lx, int ly)
	{
		return new Vector3(BasicPiece.base_x + (lx * BasicPiece.WIDTH) + BasicPiece.WIDTH / 2, BasicPiece.base_y - (ly * BasicPiece.WIDTH) - BasicPiece.WIDTH / 2, target_z(ly));
	}

	/// <summary>
	/// Each row lies 0.1 further along z, and a touched piece is pulled 0.15 forward.
	/// </summary>
	public float target_z(int ly)
	{
		float z = BasicPiece.base_z + (ly * 0.1f);
		if (isTouching)
		{
			z -= 0.15f;
		}
		return z;
	}

	/// <summary>
	/// Acts only on transitions, so calling it again mid-move keeps the old start and duration.
	/// Duration is 0.22 s plus 0.065 s per cell width of distance: 3 cells take 0.415 s.
	/// </summary>
	public void set_moving(bool moving)
	{
		if (moving && !(is_moving))
		{
			is_moving = true;
			moving_count = moving_count + 1;
			move_time = 0;
			move_duration = 0.22f + 0.065f * (target_position() - position).magnitude / (float)BasicPiece.WIDTH;
			move_start_position = position;
		}
		else if (is_moving && !moving)
		{
			is_moving = false;
			moving_count = moving_count - 1;
		}
	}

	/// <summary>
	/// A swap always lasts 0.5 s and does not touch moving_count.
	/// </summary>
	public void set_swaping(bool swaping)
	{
		if (swaping && !(is_swaping))
		{
			is_swaping = true;
			move_time = 0;
			move_duration = 0.5f;
			move_start_position = position;
		}
		else if (is_swaping && !swaping)
		{
			is_swaping = false;
		}
	}

	public float distance(Piece other)
	{
		return Vector3.Distance(position, other.position);
	}

	public void Delete(string effect_mode, Piece effect_origin)
	{
		Delete(0f, effect_mode, effect_origin);
	}

	/// <summary>
	/// Skips the Matched path, so no bomb fires and no saboteur is hit. With a wait the piece
	/// enters DelayedDeleting; otherwise it pushes its event and is destroyed at once.
	/// </summary>
	public void Delete(float wait_time, string effect_mode, Piece effect_origin)
	{
		this.effect_mode = effect_mode;
		this.effect_origin = effect_origin;
		achievement_lost_stacked_piece(effect_mode);
		if (!(wait_time <= 0))
		{
			this.wait_time = wait_time;
			SetMode(PieceMode.DelayedDeleting);
		}
		else
		{
			push_broke_event();
			destroy_gameobject();
		}
	}

	/// <summary>
	/// mode is set directly, not through SetMode, after __finalize__, so the later OnDestroy
	/// neither clears the slot nor lowers deleting_count a second time.
	/// </summary>
	public void destroy_gameobject()
	{
		__finalize__();
		mode = PieceMode.BeforeDestroy;
		Object.Destroy(((Component)this).gameObject);
	}

	/// <summary>
	/// shift_side_effects and shift_effects empty the lists, so each event carries those effects
	/// only once.
	/// </summary>
	public void push_broke_event()
	{
		Hash hash = new Hash();
		hash["name"] = "BrokePiece";
		hash["mode"] = effect_mode;
		hash["color_index"] = color_index;
		hash["is_box"] = isBox;
		hash["is_sword"] = isSword;
		hash["is_bomb"] = isBomb;
		hash["is_saboteur"] = isSaboteur;
		hash["zip_count"] = zipCount;
		hash["zip_score"] = zipScore;
		hash["position"] = position;
		hash["origin"] = effect_origin;
		hash["side_effects"] = shift_side_effects();
		hash["effects"] = shift_effects();
		hash["texture"] = BasicPiece.texture_name_only(color_index);
		PuzzleEvent.Push(hash);
	}

	/// <summary>
	/// The membership flag makes the slot clear happen only once. set_moving(false) removes the
	/// piece from moving_count if it was still animating.
	/// </summary>
	public void __finalize__()
	{
		if (is_member_piece_buffer)
		{
			piece_buffer_clear(line_x, line_y);
			is_member_piece_buffer = false;
		}
		if (is_deleting)
		{
			deleting_count = deleting_count - 1;
		}
		set_moving(false);
	}

	/// <summary>
	/// A skill waits for every piece to be ready (see PuzzleController.NotReadyPieces).
	/// </summary>
	public bool canUseSkill
	{
		get
		{
			return isReady;
		}
	}
}
