/*
 * Supplies this game's icon enumerator and reel preparation; the enumerator uses one Random shared
 * by its lambda, and reel preparation always turns the shift off.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game327
{
    internal class MoonlightMonstersIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            var random = new Random();
            return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows,
                Params.Symbols,
                _ => random.Next(3, 12));
        }

        protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
        {
            return base.PrepareReels(reels, false);
        }
    }
}
