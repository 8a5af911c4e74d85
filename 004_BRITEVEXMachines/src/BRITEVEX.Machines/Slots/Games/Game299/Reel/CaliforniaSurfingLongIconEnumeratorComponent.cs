/*
 * Supplies a long-icon reel enumerator and rewrites the starting reels so that long wild ids show
 * as the ordinary wild.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game299
{
	internal class CaliforniaSurfingLongIconEnumeratorComponent : IconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			return new LongIconEnumerator(Params.SlotColumns, Params.SlotRows, Params.LongIcons); 
		}

		protected override List<List<int>> GetInitialReels()
		{
			// The lowest wild id is treated as the ordinary wild and the highest as the long wild.
			// Min and Max throw on an empty list, and with a single wild the mapping changes
			// nothing.
			var wildIconIndex = Params.WildIcons.Min();
			var longWildIconIndex = Params.WildIcons.Max();
			// Example: with wilds {7, 9}, a reel [2, 9, 4] becomes [2, 7, 4]; every other id
			// passes through unchanged.
			return base.GetInitialReels().Select(r => r.Select(i => i == longWildIconIndex ? wildIconIndex : i).ToList()).ToList();
		}
	}
}
