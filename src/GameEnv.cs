/*
 * Holds global game state in static members: the server status string and two loosely typed Boo
 * Hash tables, master and texts, that are assigned from outside. The master* and const accessors
 * read one key from master on every call, with no caching, and coerce the value to Hash or List
 * through Boo's runtime when it is not already that type. master must therefore be set before any
 * of them is used. The const_* helpers add a default for keys missing from the "const" table.
 */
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
			// Any status other than "maintenance-lock", including the initial "undef", counts as
			// not locked.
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

	public static object masterVersion
	{
		get
		{
			// Indexes the "const" table directly, with no missing-key default, unlike the const_*
			// helpers.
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
			object value = master["unit_exps"];
			// The value is coerced only when it is not already a List; the same pattern repeats in
			// each accessor below.
			if (!(value is List)) value = RuntimeServices.Coerce(value, typeof(List));
			return (List)value;
		}
	}

	public static Hash @const
	{
		get
		{
			object value = master["const"];
			if (!(value is Hash)) value = RuntimeServices.Coerce(value, typeof(Hash));
			return (Hash)value;
		}
	}

	public static int const_int(string key, int default_value)
	{
		// A missing key gives default_value, for example const_int("x", 3) returns 3 when "const"
		// has no "x"; otherwise the stored value is unboxed to int.
		return !@const.ContainsKey(key) ? default_value : RuntimeServices.UnboxInt32(@const[key]);
	}

	public static float const_single(string key, float default_value)
	{
		return !@const.ContainsKey(key) ? default_value : RuntimeServices.UnboxSingle(@const[key]);
	}

	public static string const_string(string key, string default_value)
	{
		string result;
		if (@const.ContainsKey(key))
		{
			object value = @const[key];
			// Non-string values are converted through Boo's runtime coercion rather than a direct
			// cast.
			if (!(value is string)) value = RuntimeServices.Coerce(value, typeof(string));
			result = (string)value;
		}
		else
		{
			result = default_value;
		}
		return result;
	}

	public static Hash masterUnits
	{
		get
		{
			object value = master["units"];
			if (!(value is Hash)) value = RuntimeServices.Coerce(value, typeof(Hash));
			return (Hash)value;
		}
	}

	public static List masterStages
	{
		get
		{
			object value = master["stages"];
			if (!(value is List)) value = RuntimeServices.Coerce(value, typeof(List));
			return (List)value;
		}
	}

	public static List masterPopBomb
	{
		get
		{
			object value = master["pop_bomb"];
			if (!(value is List)) value = RuntimeServices.Coerce(value, typeof(List));
			return (List)value;
		}
	}

	public static List masterDropItems
	{
		get
		{
			object value = master["drop_items"];
			if (!(value is List)) value = RuntimeServices.Coerce(value, typeof(List));
			return (List)value;
		}
	}

	public static Hash masterPictureStories
	{
		get
		{
			object value = master["picture_stories"];
			if (!(value is Hash)) value = RuntimeServices.Coerce(value, typeof(Hash));
			return (Hash)value;
		}
	}

	public static List masterProducts
	{
		get
		{
			object value = master["products"];
			if (!(value is List)) value = RuntimeServices.Coerce(value, typeof(List));
			return (List)value;
		}
	}

	public static Hash masterAchievement
	{
		get
		{
			// DestroyedMonster in Achievement reads this table to decide which monster names
			// count.
			object value = master["achievements"];
			if (!(value is Hash)) value = RuntimeServices.Coerce(value, typeof(Hash));
			return (Hash)value;
		}
	}
}
