using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Util;

/// <summary>
/// The monster of a stage, read from GameEnv.masterStages[stage].
/// </summary>
[System.Serializable]
public class Monster
{
	public int hp;
	/// <summary>
	/// Turns taken on this stage.
	/// </summary>
	public int totalTurn;
	/// <summary>
	/// Turns left, starting at maxTurn.
	/// </summary>
	public int turn;

	protected Hash data;

	public Monster(int stage)
	{
		object obj = GameEnv.masterStages[stage];
		if (!(obj is Hash)) obj = RuntimeServices.Coerce(obj, typeof(Hash));
		data = (Hash)obj;
		hp = maxHp;
		turn = maxTurn;
	}

	public int maxHp { get { return UtilModule.int_of(data, "hp"); } }

	public string name { get { return data["monster"] as string; } }

	public string localizedName { get { return I18NModule.Localize(name); } }

	/// <summary>
	/// Hit points healed at a time; above 0 the monster can heal.
	/// </summary>
	public int heal { get { return UtilModule.int_of(data, "heal"); } }

	public bool isDead { get { return hp <= 0; } }

	/// <summary>
	/// The final monster is never attacked.
	/// </summary>
	public bool isFinal { get { return RuntimeServices.ToBool(data["is_final"]); } }

	public string dropUnit { get { return data["drop_unit"] as string; } }

	public string leaderBoardId { get { return data["leader_board_id"] as string; } }

	/// <summary>
	/// The turn limit; 0 or less is none.
	/// </summary>
	public int maxTurn { get { return UtilModule.int_of(data, "max_turn"); } }

	/// <summary>
	/// Box chance per 1000.
	/// </summary>
	public int popBox { get { return UtilModule.int_of(data, "pop_box"); } }

	public void Damage(int damage)
	{
		hp = Math.Max(0, hp - damage);
	}

	public void AddTotalTurn(int n)
	{
		totalTurn += n;
	}
}
