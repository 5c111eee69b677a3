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
		// With no text table loaded, every lookup returns its key unchanged.
		if ((object)GameEnv.texts == null)
		{
			return key;
		};
		object obj0 = ((Hashtable)GameEnv.texts)[key];
		if (!(obj0 is string))
		{
			obj0 = RuntimeServices.Coerce(obj0, typeof(string));
		};
		string text = (string)obj0;
		// A missing key yields null, which falls back to the key itself.
		return text == null ? key : text;
	}
}
