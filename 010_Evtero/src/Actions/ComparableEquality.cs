/*
 * Struct wrapper that treats two comparable values as equal when CompareTo returns zero, with a
 * null value equal only to another null. The hash code and string form also map null, to 0 and to
 * an empty string.
 */
using System;

namespace Evtero.Actions
{
	public struct ComparableEquality<T> : IEquatable<ComparableEquality<T>>
		where T : IComparable
	{
		public T Value { get; set; }

		public bool Equals(ComparableEquality<T> other)
		{
			if (Value == null)
				return other.Value == null;
			return Value.CompareTo(other.Value) == 0;
		}

		public override bool Equals(object obj)
		{
			return obj is ComparableEquality<T> && Equals((ComparableEquality<T>)obj);
		}

		public override int GetHashCode()
		{
			return Value == null ? 0 : Value.GetHashCode();
		}

		public override string ToString()
		{
			return Value == null ? string.Empty : Value.ToString();
		}
	}
}
