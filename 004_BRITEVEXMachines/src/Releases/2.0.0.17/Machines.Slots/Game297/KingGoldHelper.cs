/*
 * Finds where the first configured wild icon sits on the last reel, returning its row index, or -1
 * when it is absent.
 */
namespace BRITEVEX.Machines.Slots.Games.Game297
{
	using Evtero.Scene;

	using System.Collections.Generic;
	using System.Linq;

	internal static class KingGoldHelper
	{
		public static readonly List<int> IconsToBecomeWild = new List<int> { 13, 14, 15, 16 };

		public static int GetWildFeatureIndex(IReadOnlyList<List<int>> viewReels, List<int> wildIcons)
		{
			// Only the last reel and only wildIcons[0] are checked, and both lists must be
			// non-empty for the indexing to succeed.
			if (!viewReels[viewReels.Count - 1].Any(i => i == wildIcons[0]))
			{
				return -1;
			}

			return viewReels[viewReels.Count - 1].IndexOf(wildIcons[0]);
		}
	}
}
