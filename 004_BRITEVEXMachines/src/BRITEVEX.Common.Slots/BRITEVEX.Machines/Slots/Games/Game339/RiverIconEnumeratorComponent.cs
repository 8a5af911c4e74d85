/*
 * Gives this game a symbol enumerator whose generator picks random symbol indices 5 through 11,
 * because Next excludes 12. PrepareReels always passes applyShift false, whatever the caller asked
 * for.
 */
using System;
using System.Collections.Generic;
using NewMinigameEngine;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
	public class RiverIconEnumeratorComponent : GameConfigIconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			Random random = new Random();
			return new SymbolEnumerator(
				Params.SlotColumns, 
				Params.SlotRows, 
				Params.Symbols, 
				_ => random.Next(5, 12));
		}

		protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
		{
			return base.PrepareReels(reels, applyShift: false);
		}
	}
}
