/*
 * Game id comparer that treats two ids as equal only when they are the same integer, and hashes
 * them with the default int hash.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Bind;

namespace BRITEVEX.Machines.Slots
{
	public sealed class DefaultGameIdComparer : EqualityComparer<int>, ISlotIdComparer
	{
		public override bool Equals(int x, int y)
		{
			return EqualityComparer<int>.Default.Equals(x, y);
		}

		public override int GetHashCode(int obj)
		{
			return EqualityComparer<int>.Default.GetHashCode(obj);
		}
	}
}
