using System;

namespace Evtero.Actions
{
	/// <summary>
	/// Wraps an IComparable value (an enum, for one) so that DiscreteAction, which wants IEquatable values,
	/// can carry it: two wrappers are equal when their values compare as 0.
	/// A struct, so DiscreteAction's default value can be compared without a null check.
	/// </summary>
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
