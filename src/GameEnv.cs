using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class GameEnv
{
	[System.NonSerialized]
	public static string server_status = "undef";

	[System.NonSerialized]
	protected static Hash _master = null;

	[System.NonSerialized]
	protected static Hash _texts = null;

	public static bool isMaintenanceLock
	{
		get
		{
			// Only this exact status string locks; the initial "undef" and any other value leave
			// the game unlocked.
			return server_status == "maintenance-lock";
		}
	}

	public static Hash master
	{
		get
		{
			return _master;
		}
		set
		{
			_master = value;
		}
	}

	/// <summary>
	/// Depends on the master holding a "const" table; reading this before the master is assigned
	/// fails.
	/// </summary>
	public static object masterVersion
	{
		get
		{
			return @const["master_version"];
		}
	}

	public static Hash texts
	{
		get
		{
			return _texts;
		}
		set
		{
			_texts = value;
		}
	}

	public static List unitExps
	{
		get
		{
			object obj1 = master["unit_exps"];
			// Boo coercion converts a value of another type to a List; an incompatible value
			// raises an error rather than returning null.
			if (!(obj1 is List)) obj1 = RuntimeServices.Coerce(obj1, typeof(List));
			return (List)obj1;
		}
	}

	public static Hash @const
	{
		get
		{
			object obj1 = master["const"];
			if (!(obj1 is Hash)) obj1 = RuntimeServices.Coerce(obj1, typeof(Hash));
			return (Hash)obj1;
		}
	}

	/// <summary>
	/// A missing key yields the default, but a present key whose value is not a number fails on
	/// unboxing instead of falling back.
	/// </summary>
	public static int const_int(string key, int default_value)
	{
		return !@const.ContainsKey(key) ? default_value : RuntimeServices.UnboxInt32(@const[key]);
	}

	public static float const_single(string key, float default_value)
	{
		return !@const.ContainsKey(key) ? default_value : RuntimeServices.UnboxSingle(@const[key]);
	}

	/// <summary>
	/// Present values that are not strings are coerced, so a stored number returns its text form
	/// rather than the default.
	/// </summary>
	public static string const_string(string key, string default_value)
	{
		string obj1;
		if (@const.ContainsKey(key))
		{
			object obj2 = @const[key];
			if (!(obj2 is string)) obj2 = RuntimeServices.Coerce(obj2, typeof(string));
			obj1 = (string)obj2;
		}
		else
		{
			obj1 = default_value;
		}
		return obj1;
	}

	/// <summary>
	/// Every accessor reads the master on each call and relies on it being set; a null master
	/// throws here.
	/// </summary>
	public static Hash masterUnits
	{
		get
		{
			object obj1 = master["units"];
			if (!(obj1 is Hash)) obj1 = RuntimeServices.Coerce(obj1, typeof(Hash));
			return (Hash)obj1;
		}
	}

	public static List masterStages
	{
		get
		{
			object obj1 = master["stages"];
			if (!(obj1 is List)) obj1 = RuntimeServices.Coerce(obj1, typeof(List));
			return (List)obj1;
		}
	}

	public static List masterPopBomb
	{
		get
		{
			object obj1 = master["pop_bomb"];
			if (!(obj1 is List)) obj1 = RuntimeServices.Coerce(obj1, typeof(List));
			return (List)obj1;
		}
	}

	public static List masterDropItems
	{
		get
		{
			object obj1 = master["drop_items"];
			if (!(obj1 is List)) obj1 = RuntimeServices.Coerce(obj1, typeof(List));
			return (List)obj1;
		}
	}

	public static Hash masterPictureStories
	{
		get
		{
			object obj1 = master["picture_stories"];
			if (!(obj1 is Hash)) obj1 = RuntimeServices.Coerce(obj1, typeof(Hash));
			return (Hash)obj1;
		}
	}

	public static List masterProducts
	{
		get
		{
			object obj1 = master["products"];
			if (!(obj1 is List)) obj1 = RuntimeServices.Coerce(obj1, typeof(List));
			return (List)obj1;
		}
	}

	public static Hash masterAchievement
	{
		get
		{
			object obj1 = master["achievements"];
			if (!(obj1 is Hash)) obj1 = RuntimeServices.Coerce(obj1, typeof(Hash));
			return (Hash)obj1;
		}
	}
}
