using System;
using Boo.Lang;
using Boo.Lang.Runtime;

/// <summary>
/// The master record of a unit, read from GameEnv.masterUnits[name]. Absent numbers are 0.
/// </summary>
[System.Serializable]
public class UnitMaster
{
	protected string _name;
	protected Hash data;

	public UnitMaster(string name)
	{
		_name = name;
		object obj = GameEnv.masterUnits[name];
		if (!(obj is Hash)) obj = RuntimeServices.Coerce(obj, typeof(Hash));
		data = (Hash)obj;
	}

	public string name { get { return _name; } }

	public string localizedName { get { return I18NModule.Localize(_name); } }

	public string localizedComment { get { return I18NModule.Localize(_name + "_comment"); } }

	public int id { get { return int_of("id"); } }

	/// <summary>
	/// A key of UnitSkill's skill table, or the passive "love_bomb".
	/// </summary>
	public string skill { get { return data["skill"] as string; } }

	/// <summary>
	/// Lightning a use of the skill costs.
	/// </summary>
	public int skillCost { get { return int_of("skill_cost"); } }

	/// <summary>
	/// Turns the skill cools down at level 1.
	/// </summary>
	public int coolDown { get { return int_of("cool_down"); } }

	public int cost { get { return int_of("cost"); } }

	public int unlockCost { get { return int_of("unlock_cost"); } }

	public bool canUnlockforce { get { return RuntimeServices.ToBool(data["can_unlock_force"]); } }

	public bool isHidden { get { return RuntimeServices.ToBool(data["is_hidden"]); } }

	/// <summary>
	/// Grades of the boxes the unit drops from.
	/// </summary>
	public List boxs { get { return data["boxs"] as List ?? new List(); } }

	/// <summary>
	/// Attack at level 1.
	/// </summary>
	public float atk { get { return data.ContainsKey("atk") ? RuntimeServices.UnboxSingle(data["atk"]) : 0f; } }

	protected int int_of(string key)
	{
		return data.ContainsKey(key) ? RuntimeServices.UnboxInt32(data[key]) : 0;
	}
}
