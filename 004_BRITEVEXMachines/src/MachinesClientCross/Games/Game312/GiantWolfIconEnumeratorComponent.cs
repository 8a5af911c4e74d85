/*
 * Prepares the Game312 reel strips for icon enumeration. Each column of the regular spin reels is
 * prefixed with that column's reel from the start-game response, shift is never applied when
 * preparing reels, and the free-spin and gift-spin reels are null.
 */
using System;
using System.Collections.Generic;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Configs;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            var random = new Random();

            return new SymbolEnumerator
            (
                Params.SlotColumns,
                Params.SlotRows,
                Params.Symbols,
                _ => random.Next(3, 12),
                new[] { GameEnvironment.GameConfig.RegularSpinConfig.SymbolReels }
            );
        }

        protected override List<List<int>> PrepareReels(int[][] reels, bool applyShift = true)
        {
            return base.PrepareReels(reels, false);
        }

        protected override List<List<int>> CollectRegularSpinReels()
        {
            var stack = ToReelLine(StartGameResponse.SpinedReels);
            var regular = base.CollectRegularSpinReels();

            for (int i = 0; i < Params.SlotColumns; i++)
            {
                // The start-game reels come first in each column, followed by the regular strip;
                // both lists need at least SlotColumns entries.
                stack[i].AddRange(regular[i]);
            }

            return stack;
        }

        protected override List<List<int>> CollectFreeSpinReels()
        {
            return null;
        }

        protected override List<List<int>> CollectGiftSpinReels()
        {
            return null;
        }
    }
}
