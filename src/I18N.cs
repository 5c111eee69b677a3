/*
 * Looks up localized text by key in the shared texts table and converts the entry to a string. It
 * returns the key itself if the table is null or the entry is null.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;
using Utils;

[Serializable]
public class I18N
{
	public new static string Text(string key)
	{
		if ((object)GameEnv.texts == null)
		{
			return key;
		};
		object value = ((Hashtable)GameEnv.texts)[key];
		if (!(value is string))
		{
			value = RuntimeServices.Coerce(value, typeof(string));
		};
		string text = (string)value;
		return text == null ? key : text;
	}
}
