/*
 * Overwrites the whole visible grid with icons drawn at random from the target ids when any of the
 * configured game fields will become active for the spin response. It reports true if at least one
 * configured index matched, and false leaves the grid untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.Lines;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class RandomViewReelsReplacer : IIconReplacer
    {
        private readonly int[] _targetIconIds;
        private readonly int[] _willBeActiveGameFieldIndexes;

        public RandomViewReelsReplacer(int[] targetIconIds, int[] willBeActiveGameFieldIndexes)
        {
            _targetIconIds = targetIconIds;
            _willBeActiveGameFieldIndexes = willBeActiveGameFieldIndexes;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var result = false;
            foreach (var willBeActiveGameFieldIndex in _willBeActiveGameFieldIndexes)
            {
                if (!iconReplaceContext.EngineSwitcher.WillBeActiveGameField(willBeActiveGameFieldIndex,
                    iconReplaceContext.SpinResponse))
                {
                    continue;
                }

                // A fresh Random is made for each matching index, and each match refills the whole
                // grid, so only the last fill remains.
                FillRandomViewReels(iconReplaceContext.ViewReels, new Random());
                result = true;
            }

            return result;
        }

        private void FillRandomViewReels(List<List<int>> viewReels, Random random)
        {
            for (var reelIndex = 0; reelIndex < viewReels.Count; reelIndex++)
            {
                // Every reel uses the first reel's row count, which assumes a rectangular grid. An
                // empty grid skips the loop, so First() is never called.
                for (var iconIndex = 0; iconIndex < viewReels.First().Count; iconIndex++)
                {
                    // Next(0, Length) excludes its upper bound: with 3 target ids the index is 0
                    // to 2. An empty target list gives index 0 and throws.
                    viewReels[reelIndex][iconIndex] = _targetIconIds[random.Next(0, _targetIconIds.Length)];
                }
            }
        }
    }
}
