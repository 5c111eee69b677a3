// Stands in for the Boo runtime's RuntimeServices: the conversions, truth test and operators Boo-compiled code calls.
using System;
using System.Collections;

namespace Boo.Lang.Runtime
{
	/// <summary>
	/// The Boo runtime's RuntimeServices also does dynamic dispatch, such as Invoke, GetProperty
	/// and SetProperty; this stub has only these conversions and operators.
	/// </summary>
	public class RuntimeServices
	{
		static bool IsNumber(object o)
		{
			return o is int || o is long || o is double || o is float || o is short || o is byte || o is sbyte
				|| o is ushort || o is uint || o is ulong || o is decimal;
		}

		static bool IsNumericType(Type t)
		{
			switch (Type.GetTypeCode(t))
			{
				case TypeCode.Byte: case TypeCode.SByte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		// null -> null; already the type -> the same object; number -> number; otherwise unchanged (the caller's cast decides).
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType.IsInstanceOfType(value)) return value;
			if (IsNumber(value) && IsNumericType(toType)) return Convert.ChangeType(value, toType);
			if (value is bool && IsNumericType(toType)) return Convert.ChangeType(value, toType);
			// The Boo runtime's Coerce also applies ICoercible and implicit conversion operators;
			// this stub returns such values unchanged, so the caller's cast may throw.
			return value;
		}

		static IConvertible Number(object value)
		{
			if (value == null) throw new NullReferenceException();
			IConvertible c = value as IConvertible;
			if (c == null) throw new InvalidCastException("Cannot unbox " + value.GetType() + " to a number");
			return c;
		}

		public static int UnboxInt32(object value) { return Number(value).ToInt32(null); }
		public static long UnboxInt64(object value) { return Number(value).ToInt64(null); }
		public static uint UnboxUInt32(object value) { return value is int ? unchecked((uint)(int)value) : Number(value).ToUInt32(null); }
		public static float UnboxSingle(object value) { return Number(value).ToSingle(null); }
		public static decimal UnboxDecimal(object value) { return Number(value).ToDecimal(null); }
		public static bool UnboxBoolean(object value) { return Number(value).ToBoolean(null); }

		// null, false and zero are false; an engine object goes through its own bool (false once destroyed); anything else is true.
		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (IsNumber(value)) return Convert.ToDouble(value) != 0.0;
			UnityEngine.Object o = value as UnityEngine.Object;
			if (!ReferenceEquals(o, null)) return (bool)o;
			return true;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs)) return true;
			if (lhs == null) return rhs.Equals(null);
			if (rhs == null) return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is decimal || rhs is decimal) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
				if (lhs is double || lhs is float || rhs is double || rhs is float) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				if (lhs is ulong || rhs is ulong) return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
				return Convert.ToInt64(lhs) == Convert.ToInt64(rhs);
			}
			Array la = lhs as Array, ra = rhs as Array;
			if (la != null && ra != null)
			{
				if (la.Length != ra.Length) return false;
				for (int i = 0; i < la.Length; i++)
					if (!EqualityOperator(la.GetValue(i), ra.GetValue(i))) return false;
				return true;
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static int NormalizeArrayIndex(Array target, int index)
		{
			if (index < 0)
			{
				index += target.Length;
				if (index < 0) index = 0;
			}
			else if (index > target.Length) index = target.Length;
			return index;
		}

		public static IEnumerable GetEnumerable(object enumerable)
		{
			if (enumerable == null) throw new ArgumentNullException("enumerable", "Cannot enumerate null.");
			IEnumerable e = enumerable as IEnumerable;
			if (e == null) throw new ArgumentException("Argument must be enumerable: " + enumerable.GetType());
			return e;
		}

		public static string op_Modulus(string format, IEnumerable args)
		{
			var items = new System.Collections.Generic.List<object>();
			foreach (object o in args) items.Add(o);
			return string.Format(format, items.ToArray());
		}

		public static string op_Addition(string lhs, string rhs) { return lhs + rhs; }

		public static bool op_Member(object lhs, IList rhs) { return rhs != null && op_Member(lhs, (IEnumerable)rhs); }

		public static bool op_Member(object lhs, IEnumerable rhs)
		{
			if (rhs == null) return false;
			foreach (object item in rhs)
				if (EqualityOperator(lhs, item)) return true;
			return false;
		}

	}
}
