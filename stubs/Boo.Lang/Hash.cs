// Stands in for the Boo runtime's Hash: a Hashtable (a missing key reads as null).
using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Boo.Lang
{
	[Serializable]
	public class Hash : Hashtable
	{
		public Hash() { }

		public Hash(IDictionary other) : base(other) { }

		public override object Clone() { return new Hash(this); }
	}
}
