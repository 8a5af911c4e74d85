/*
 * Supplies reel strips for the game. Random filler symbols come from ReplacingIcons, and strips
 * are prepared without shifting. The regular, free and gift reel sets each pass through
 * CorrectSpinReels, which edits them in place, so no double icon sits at a reel edge unless its
 * neighbour has the same id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game337
{
    internal class DogShowIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        private readonly Random _rd = new Random();

        protected override IIconEnumerator CreateIconEnumerator()
        {
            // The fill function ignores its argument and returns a random ReplacingIcons id.
            return new SymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols, _ => DogShowConstants.ReplacingIcons[_rd.Next(DogShowConstants.ReplacingIcons.Length)]);
        }

        protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
        {
            // Always passes false, so the caller's applyShift value has no effect.
            return base.PrepareReels(reels, false);
        }

        protected override List<List<int>> CollectRegularSpinReels()
        {
            var reels = base.CollectRegularSpinReels();
            return CorrectSpinReels(reels);
        }

        protected override List<List<int>> CollectFreeSpinReels()
        {
            var reels = base.CollectFreeSpinReels();
            return CorrectSpinReels(reels);
        }

        protected override List<List<int>> CollectGiftSpinReels()
        {
            var reels = base.CollectGiftSpinReels();
            return CorrectSpinReels(reels);
        }

        /// <summary>
        /// For example, the reel [4,9,...] has a DoubleIcons id on top that differs from the icon
        /// below, so 4 becomes a random id from 8 to 11. The bottom is checked the same way against
        /// the icon above it. Each reel needs at least two icons.
        /// </summary>
        private List<List<int>> CorrectSpinReels(List<List<int>> spinReels)
        {
            for (int i = 0; i < spinReels.Count; i++)
            {
                var reel = spinReels[i];

                if (DogShowConstants.DoubleIcons.Contains(reel[0]) && (reel[0] != reel[1]))
                {
                    reel[0] = DogShowConstants.ReplacingIcons[_rd.Next(DogShowConstants.ReplacingIcons.Length)];
                }

                if (DogShowConstants.DoubleIcons.Contains(reel[reel.Count - 1]) && (reel[reel.Count - 1] != reel[reel.Count - 2]))
                {
                    reel[reel.Count - 1] = DogShowConstants.ReplacingIcons[_rd.Next(DogShowConstants.ReplacingIcons.Length)];
                }
            }
            return spinReels;
        }
    }
}
