// Stands in for the Boo runtime's GenericGenerator<T>, the base of Boo generator classes.
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	public abstract class GenericGenerator<T> : IEnumerable<T>
	{
		public abstract IEnumerator<T> GetEnumerator();

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public override string ToString() { return "generator(" + typeof(T).FullName + ")"; }
	}
}
