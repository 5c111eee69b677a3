// Stands in for the Boo runtime's Builtins (array, reversed, enumerate, map).
using System;
using System.Collections;
using System.Collections.Generic;

namespace Boo.Lang
{
	/// <summary>
	/// The Boo runtime's Builtins also has functions such as range, join, len and print; this stub
	/// has only these four.
	/// </summary>
	public class Builtins
	{
		public static Array array(Type elementType, ICollection collection)
		{
			Array result = Array.CreateInstance(elementType, collection.Count);
			int i = 0;
			foreach (object item in collection) result.SetValue(Runtime.RuntimeServices.Coerce(item, elementType), i++);
			return result;
		}

		public static Array array(Type elementType, IEnumerable enumerable)
		{
			var items = new System.Collections.Generic.List<object>();
			foreach (object item in enumerable) items.Add(item);
			return array(elementType, (ICollection)items);
		}

		public static IEnumerable reversed(object enumerable)
		{
			var items = new System.Collections.Generic.List<object>();
			foreach (object item in Runtime.RuntimeServices.GetEnumerable(enumerable)) items.Add(item);
			items.Reverse();
			return items;
		}

		public static IEnumerable<object[]> enumerate(object enumerable)
		{
			int i = 0;
			foreach (object item in Runtime.RuntimeServices.GetEnumerable(enumerable))
				yield return new object[] { i++, item };
		}

		public static IEnumerable map(object enumerable, ICallable function)
		{
			foreach (object item in Runtime.RuntimeServices.GetEnumerable(enumerable))
				yield return function.Call(new object[] { item });
		}
	}
}
