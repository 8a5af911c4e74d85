/*
 * Supplies the reel strips for Game341. It builds a SymbolEnumerator whose callback yields random
 * values and turns off the base class's shift when preparing reels. Each reel set it collects
 * (regular, free spin, gift spin and initial) passes through AmericanEagleHelpers.ReplaceIcons, so
 * wilds appear as their per-reel icons.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    public class AmericanEagleIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly Random _rd;

        public AmericanEagleIconEnumeratorComponent()
        {
            _rd = new Random();
        }

        protected override IIconEnumerator CreateIconEnumerator()
        {
            // Random.Next has an exclusive upper bound, so each call returns 3 to 7; the callback
            // argument is ignored.
            return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols,
                _ => _rd.Next(3, 8));
        }

        protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
        {
            // The caller's applyShift is ignored, and reels are always prepared without the shift.
            return base.PrepareReels(reels, false);
        }

        protected override List<List<int>> CollectRegularSpinReels()
        {
            var spinReels = base.CollectRegularSpinReels();

            return CorrectSpinReels(spinReels);
        }

        protected override List<List<int>> CollectFreeSpinReels()
        {
            var spinReels = base.CollectFreeSpinReels();

            return CorrectSpinReels(spinReels);
        }

        protected override List<List<int>> CollectGiftSpinReels()
        {
            var spinReels = base.CollectGiftSpinReels();

            return CorrectSpinReels(spinReels);
        }

        protected override List<List<int>> GetInitialReels()
        {
            var spinReels = base.GetInitialReels();

            return CorrectSpinReels(spinReels);
        }

        private List<List<int>> CorrectSpinReels(List<List<int>> spinReels)
        {
            // The list is changed in place and the same instance is returned.
            AmericanEagleHelpers.ReplaceIcons(spinReels);

            return spinReels;
        }
    }
}
