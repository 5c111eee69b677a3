/*
 * Holds static puzzle settings for the current stage and level, shared by all callers. Init
 * rebuilds the drop-count table, and resets PieceGenerator, only when the stage or level changes.
 * The data property returns that table, which stays null until the first Init.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;

[Serializable]
public class PuzzleStatus
{
	[NonSerialized]
	public static List boxs = new List();

	[NonSerialized]
	public static int Level = -1;

	[NonSerialized]
	protected static int stage = -1;

	[NonSerialized]
	protected static Hash _data;

	public static string[] tacticses
	{
		get
		{
			return new string[2]
			{
				"collect",
				"other"
			};
		}
	}

	public static Hash data
	{
		get
		{
			return _data;
		}
	}

	/// <summary>
	/// Calling again with the same stage and level does nothing, so the table and generator state
	/// are kept. Both fields are set before init() because drop_piece4 and drop_saboteur_num read
	/// them.
	/// </summary>
	public static void Init(int stage, int lv)
	{
		if (PuzzleStatus.stage != stage || PuzzleStatus.Level != lv)
		{
			PuzzleStatus.Level = lv;
			PuzzleStatus.stage = stage;
			init();
			PieceGenerator.Reset();
		}
	}

	public static void init()
	{
		Hash val = new Hash();
		val.Add("drop:piece1", RuntimeServices.UnboxInt32(GameEnv.@const["drop_piece1"]));
		val.Add("drop:piece2", RuntimeServices.UnboxInt32(GameEnv.@const["drop_piece2"]));
		val.Add("drop:piece3", RuntimeServices.UnboxInt32(GameEnv.@const["drop_piece3"]));
		val.Add("drop:piece4", drop_piece4());
		val.Add("drop:piece5", RuntimeServices.UnboxInt32(GameEnv.@const["drop_piece5"]));
		val.Add("drop:saboteur", drop_saboteur_num());
		_data = val;
	}

	public static int drop_piece4()
	{
		// Stage 0 gets no piece4 drops; any other stage reads the constant.
		return (stage != 0) ? RuntimeServices.UnboxInt32(GameEnv.@const["drop_piece4"]) : 0;
	}

	public static int drop_saboteur_num()
	{
		return GameParam.DropSaboteurNum(stage, Level);
	}
}
