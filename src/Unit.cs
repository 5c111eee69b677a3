using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[Serializable]
public	partial class	Unit
{
    internal sealed class WeaponIds : GenericGenerator<int>
    {
        private readonly Unit unit;

        public WeaponIds(Unit unit)
        {
            this.unit = unit;
        }

        public override IEnumerator<int> GetEnumerator()
        {
            // Zero and negative ids mark empty weapon slots and are skipped.
            foreach (object item in RuntimeServices.GetEnumerable(unit.weapons))
            {
                int weapon = RuntimeServices.UnboxInt32(item);
                if (weapon > 0)
                    yield return weapon;
            }
        }
    }

    internal sealed class HelmIds : GenericGenerator<int>
    {
        private readonly Unit unit;

        public HelmIds(Unit unit)
        {
            this.unit = unit;
        }

        public override IEnumerator<int> GetEnumerator()
        {
            // Zero and negative ids mark empty helm slots and are skipped.
            foreach (object item in RuntimeServices.GetEnumerable(unit.helms))
            {
                int helm = RuntimeServices.UnboxInt32(item);
                if (helm > 0)
                    yield return helm;
            }
        }
    }
}

/// <summary>
/// An owned unit over its saved Hash (Player.allUnits[name]): lv, exp and cool_down live there.
/// </summary>
public partial class Unit
{
	public const int COOL_DOWN_STEP_LV = 5;

	protected Hash data;
	protected UnitMaster _master;

	public Unit(Hash data)
	{
		this.data = data;
		_master = new UnitMaster(name);
	}

	public UnitMaster master { get { return _master; } }

	public string name { get { return data["name"] as string; } }

	public int lv
	{
		get { return RuntimeServices.UnboxInt32(data["lv"]); }
		set { data["lv"] = value; }
	}

	public int exp
	{
		get { return RuntimeServices.UnboxInt32(data["exp"]); }
		set { data["exp"] = value; }
	}

	/// <summary>
	/// Exp from this level to the next (GameEnv.unitExps[lv - 1]); 0 at the level cap.
	/// </summary>
	public int maxExp { get { return isLevelMax ? 0 : RuntimeServices.UnboxInt32(GameEnv.unitExps[lv - 1]); } }

	public float expScale { get { return isLevelMax ? 1f : (float)exp / maxExp; } }

	/// <summary>
	/// The cap is one level past the last entry of GameEnv.unitExps.
	/// </summary>
	public bool isLevelMax { get { return lv > GameEnv.unitExps.Count; } }

	public float atk { get { return GameParam.UnitAtk(_master.atk, lv, new List(new WeaponIds(this)).Count); } }

	public List weapons { get { return Player.weapons[name] as List ?? new List(); } }

	public List helms { get { return Player.helms[name] as List ?? new List(); } }

	/// <summary>
	/// Turns left before the skill can be used again.
	/// </summary>
	public int coolDownCount
	{
		get { return RuntimeServices.UnboxInt32(data["cool_down"]); }
		set { data["cool_down"] = value; }
	}

	/// <summary>
	/// The master's cooldown, one turn less every COOL_DOWN_STEP_LV levels, down to 1.
	/// </summary>
	public int maxCoolDownCount
	{
		get {
			int cool_down = _master.coolDown;
			return cool_down <= 1 ? cool_down : Mathf.Max(1, cool_down - (lv - 1) / COOL_DOWN_STEP_LV);
		}
	}

	public bool canUseSkill { get { return coolDownCount <= 0; } }

	public void AddExp(int amount)
	{
		if (isLevelMax)
			return;
		int total = exp + amount;
		while (!isLevelMax && total >= maxExp) {
			total -= maxExp;
			lv += 1;
			Achievement.LevelUp(lv);
		}
		exp = isLevelMax ? 0 : total;
	}

	/// <summary>
	/// One turn passes: the cooldown counts down.
	/// </summary>
	public void AddTurn()
	{
		if (coolDownCount > 0)
			coolDownCount -= 1;
	}

	/// <summary>
	/// Starts the cooldown after a use of the skill.
	/// </summary>
	public void DoCoolDown()
	{
		coolDownCount = maxCoolDownCount;
	}
}
