/*
 * Builds free-spin reel strips by copying the regular strips and replacing every icon on reel
 * index 2 with the first configured wild.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Games.Game274
{
	internal class PetsOfTheLivingDeadIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
	{
		private const int WildOnlyReel = 2;

		protected override List<List<int>> GetFreeSpinReels()
		{
			var regularReels = GetRegularSpinReels();
			var result = new List<List<int>>(_regularSpinReels.Count);
			int wildIcon = Params.WildIcons.First();
			int reelIndex = 0;
			foreach (var reel in regularReels)
			{
				// ReelIndex is read when ToList runs, inside this iteration; e.g. reel 2 [4,7,1]
				// becomes [w,w,w], while other reels keep their icons.
				var r = reel.Select(icon => reelIndex == WildOnlyReel ? wildIcon : icon).ToList();
				result.Add(r);
				reelIndex++;
			}
			return result;
		}
	}
}
