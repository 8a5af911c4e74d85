/*
 * Game id comparer that also treats two ids whose difference is exactly 11000 or 12000 as the same
 * game.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.Bind;

namespace BRITEVEX.Machines.Slots
{
	public sealed class JalriRoIdComparer : EqualityComparer<int>, ISlotIdComparer
	{
		private readonly HashSet<int> FeaturesBaseId = new HashSet<int>()
		{
			AdventuresBaseId,
			SlotoClubBaseId,
		};

		const int AdventuresBaseId = 11000;
		const int SlotoClubBaseId = 12000;
		const int MaxBoundId = 1000;

		public override bool Equals(int x, int y)
		{
			return x == y || IsEquelsWithFeaturesBaseId(x, y);
		}

		private bool IsEquelsWithFeaturesBaseId(int x, int y)
		{
			// The absolute difference makes the check symmetric: Equals(5, 11005) and
			// Equals(11005, 5) both see 11000.
			var absDifference = Math.Abs(x - y);

			foreach (var featureIdBase in FeaturesBaseId)
			{
				if (absDifference == featureIdBase)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Maps an id that lies 1 to 999 above either base to its offset. For example, 11005 hashes
		/// as 5, matching the hash of 5, which Equals also pairs with it through the 11000
		/// difference; other ids hash to themselves.
		/// </summary>
		public override int GetHashCode(int gameId)
		{
			foreach (var featureIdBase in FeaturesBaseId)
			{
				var subId = gameId - featureIdBase;
				if (subId > 0 && subId < MaxBoundId)
				{
					return subId.GetHashCode();
				}
			}

			return gameId;
		}
	}
}
