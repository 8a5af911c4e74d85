/*
 * Uses a SymbolEnumerator whose callback returns a random value from 4 to 11, and turns off the
 * random reel shift so configured strips keep their stored order.
 */
using System;
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
	public class MojoIconEnumeratorComponent : GameConfigIconEnumeratorComponent
	{
		protected override IIconEnumerator CreateIconEnumerator()
		{
			var random = new Random();
			return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows,  Params.Symbols, _ => random.Next(4, 12));
		}

		protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
		{
			return base.PrepareReels(reels, applyShift: false);
		}
	}
}
