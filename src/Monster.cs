using System;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// The monster of a stage, read from GameEnv.masterStages[stage].
/// </summary>
[System.Serializable]
public class Monster
{
	protected Hash data;
	protected int _hp;
	protected int total_turn;
	protected int _turn;

	public Monster(int stage)
	{
		object obj = GameEnv.masterStages[stage];
		if (!(obj is Hash)) obj = RuntimeServices.Coerce(obj, typeof(Hash));
		data = (Hash)obj;
		_hp = int_of("hp");
		_turn = maxTurn;
	}

	public string name { get { return data["monster"] as string; } }

	public string localizedName { get { return I18NModule.Localize(name); } }

	public int hp
	{
		get { return _hp; }
		set { _hp = value; }
	}

	/// <summary>
	/// Hit points healed at a time; above 0 the monster can heal.
	/// </summary>
	public int heal { get { return int_of("heal"); } }

	public bool isDead { get { return _hp <= 0; } }

	/// <summary>
	/// The final monster is never attacked.
	/// </summary>
	public bool isFinal { get { return RuntimeServices.ToBool(data["is_final"]); } }

	public string dropUnit { get { return data["drop_unit"] as string; } }

	public string leaderBoardId { get { return data["leader_board_id"] as string; } }

	/// <summary>
	/// Turns taken on this stage.
	/// </summary>
	public int totalTurn
	{
		get { return total_turn; }
		set { total_turn = value; }
	}

	/// <summary>
	/// The turn limit; 0 or less is none.
	/// </summary>
	public int maxTurn { get { return int_of("max_turn"); } }

	/// <summary>
	/// Turns left, starting at maxTurn.
	/// </summary>
	public int turn
	{
		get { return _turn; }
		set { _turn = value; }
	}

	/// <summary>
	/// Box chance per 1000.
	/// </summary>
	public int popBox { get { return int_of("pop_box"); } }

	public void Damage(int damage)
	{
		_hp = Math.Max(0, _hp - damage);
	}

	public void AddTotalTurn(int n)
	{
		total_turn += n;
	}

	protected int int_of(string key)
	{
		return data.ContainsKey(key) ? RuntimeServices.UnboxInt32(data[key]) : 0;
	}
}
