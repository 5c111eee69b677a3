// Stands in for the Boo runtime's List (a list of objects) and List<T> (Boo semantics: negative indexes count from the end).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Boo.Lang.Runtime;

namespace Boo.Lang
{
	/// <summary>
	/// The Boo runtime's List&lt;T&gt; also has members such as Extend, Push and Join; this stub
	/// has only the members here.
	/// </summary>
	[Serializable]
	public class List<T> : IList<T>, IList, IEquatable<List<T>>
	{
		protected T[] _items;
		protected int _count;

		public List() { _items = new T[16]; }

		public List(IEnumerable enumerable) : this()
		{
			if (enumerable == null) throw new ArgumentNullException("enumerable");
			foreach (object item in enumerable) Add((T)item);
		}

		public List(T[] items, bool takeOwnership)
		{
			if (items == null) throw new ArgumentNullException("items");
			_items = takeOwnership ? items : (T[])items.Clone();
			_count = items.Length;
		}

		protected virtual List<T> NewConcreteList(T[] items, bool takeOwnership) { return new List<T>(items, takeOwnership); }

		public int Count { get { return _count; } }
		public bool IsReadOnly { get { return false; } }
		public bool IsFixedSize { get { return false; } }
		public bool IsSynchronized { get { return false; } }
		public object SyncRoot { get { return this; } }

		int Normalize(int index)
		{
			int i = index < 0 ? index + _count : index;
			if (i < 0 || i >= _count) throw new IndexOutOfRangeException("Index was outside the bounds of the array.");
			return i;
		}

		public T this[int index]
		{
			get { return _items[Normalize(index)]; }
			set { _items[Normalize(index)] = value; }
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			set { this[index] = (T)value; }
		}

		void Grow(int need)
		{
			if (need <= _items.Length) return;
			T[] bigger = new T[Math.Max(need, _items.Length * 2)];
			Array.Copy(_items, bigger, _count);
			_items = bigger;
		}

		public List<T> Add(T item)
		{
			Grow(_count + 1);
			_items[_count++] = item;
			return this;
		}

		void ICollection<T>.Add(T item) { Add(item); }
		int IList.Add(object value) { Add((T)value); return _count - 1; }

		public List<T> Insert(int index, T item)
		{
			int i = index < 0 ? index + _count : index;
			if (i < 0 || i > _count) throw new IndexOutOfRangeException("Index was outside the bounds of the array.");
			Grow(_count + 1);
			Array.Copy(_items, i, _items, i + 1, _count - i);
			_items[i] = item;
			_count++;
			return this;
		}

		void IList<T>.Insert(int index, T item) { Insert(index, item); }
		void IList.Insert(int index, object value) { Insert(index, (T)value); }

		public int IndexOf(T item)
		{
			for (int i = 0; i < _count; i++)
				if (RuntimeServices.EqualityOperator(_items[i], item)) return i;
			return -1;
		}

		int IList.IndexOf(object value) { return IndexOf((T)value); }

		public bool Contains(T item) { return IndexOf(item) >= 0; }
		bool IList.Contains(object value) { return value is T || value == null ? Contains((T)value) : false; }

		public T Pop(int index)
		{
			int i = Normalize(index);
			T item = _items[i];
			InnerRemoveAt(i);
			return item;
		}

		void InnerRemoveAt(int i)
		{
			_count--;
			Array.Copy(_items, i + 1, _items, i, _count - i);
			_items[_count] = default(T);
		}

		public List<T> RemoveAt(int index)
		{
			InnerRemoveAt(Normalize(index));
			return this;
		}

		void IList<T>.RemoveAt(int index) { RemoveAt(index); }
		void IList.RemoveAt(int index) { RemoveAt(index); }

		public List<T> Remove(T item)
		{
			int i = IndexOf(item);
			if (i >= 0) InnerRemoveAt(i);
			return this;
		}

		bool ICollection<T>.Remove(T item)
		{
			int i = IndexOf(item);
			if (i < 0) return false;
			InnerRemoveAt(i);
			return true;
		}

		void IList.Remove(object value) { Remove((T)value); }

		public void Clear()
		{
			Array.Clear(_items, 0, _count);
			_count = 0;
		}

		public List<T> Collect(Predicate<T> condition)
		{
			List<T> found = NewConcreteList(new T[0], true);
			for (int i = 0; i < _count; i++)
				if (condition(_items[i])) found.Add(_items[i]);
			return found;
		}

		public List<T> Sort(Comparison<T> comparison)
		{
			Array.Sort(_items, 0, _count, Comparer<T>.Create(comparison));
			return this;
		}

		public T[] ToArray()
		{
			T[] items = new T[_count];
			Array.Copy(_items, items, _count);
			return items;
		}

		public void CopyTo(T[] target, int index) { Array.Copy(_items, 0, target, index, _count); }
		void ICollection.CopyTo(Array target, int index) { Array.Copy(_items, 0, target, index, _count); }

		public IEnumerator<T> GetEnumerator()
		{
			int count = _count;
			T[] items = _items;
			for (int i = 0; i < count; i++)
			{
				if (count != _count || items != _items) throw new InvalidOperationException("The list was modified.");
				yield return items[i];
			}
		}

		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

		public bool Equals(List<T> other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			if (_count != other._count) return false;
			for (int i = 0; i < _count; i++)
				if (!RuntimeServices.EqualityOperator(_items[i], other._items[i])) return false;
			return true;
		}

		public override bool Equals(object other) { return Equals(other as List<T>); }

		public override int GetHashCode()
		{
			int h = _count;
			for (int i = 0; i < _count; i++)
				h ^= _items[i] == null ? 0 : _items[i].GetHashCode();
			return h;
		}

		public override string ToString()
		{
			var sb = new StringBuilder("[");
			for (int i = 0; i < _count; i++)
			{
				if (i > 0) sb.Append(", ");
				sb.Append(_items[i]);
			}
			return sb.Append("]").ToString();
		}
	}

	[Serializable]
	public class List : List<object>, IList
	{
		public List() { }
		public List(IEnumerable enumerable) : base(enumerable) { }
		public List(object[] items, bool takeOwnership) : base(items, takeOwnership) { }

		protected override List<object> NewConcreteList(object[] items, bool takeOwnership) { return new List(items, takeOwnership); }

		public new List Add(object item) { base.Add(item); return this; }
		public new List Remove(object item) { base.Remove(item); return this; }
		public new List RemoveAt(int index) { base.RemoveAt(index); return this; }
		public new List Sort(Comparison<object> comparison) { base.Sort(comparison); return this; }
	}
}
