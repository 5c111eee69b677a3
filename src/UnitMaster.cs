using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using Util;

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

	public int id { get { return UtilModule.int_of(data, "id"); } }

	/// <summary>
	/// A key of UnitSkill's skill table, or the passive "love_bomb".
	/// </summary>
	public string skill { get { return data["skill"] as string; } }

	/// <summary>
	/// Lightning a use of the skill costs.
	/// </summary>
	public int skillCost { get { return UtilModule.int_of(data, "skill_cost"); } }

	/// <summary>
	/// Turns the skill cools down at level 1.
	/// </summary>
	public int coolDown { get { return UtilModule.int_of(data, "cool_down"); } }

	public int cost { get { return UtilModule.int_of(data, "cost"); } }

	public int unlockCost { get { return UtilModule.int_of(data, "unlock_cost"); } }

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
}
