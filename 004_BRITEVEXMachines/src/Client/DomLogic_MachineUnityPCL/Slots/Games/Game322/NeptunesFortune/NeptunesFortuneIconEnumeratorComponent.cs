/*
 * Supplies this game's icon enumerator and its reel strips, taking regular strips from the static
 * config and free spin strips from the free spin config. Both sets pass through the same
 * transposition, so the config arrays become per-reel lists.
 */
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override IIconEnumerator CreateIconEnumerator()
        {
            return new NeptunesFortuneIconEnumerator(Params.SlotColumns, Params.SlotRows, new[] { 3, 13, 14 });
        }

        protected override List<List<int>> GetRegularSpinReels()
        {
            return PrepareReels(GameEnvironment.GameConfig.StaticConfig.SpinedReels); ;
        }

        protected override List<List<int>> GetFreeSpinReels()
        {
            return PrepareReels(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels);
        }

        /// <summary>
        /// Transposes the config: list k collects reels[i][k] for each column i, and the list count
        /// is the length of the first array. Example with 2 columns {1,2,3} and {4,5,6}: the result
        /// is {1,4}, {2,5}, {3,6}. Needs at least SlotColumns arrays, none shorter than the first.
        /// </summary>
        private List<List<int>> PrepareReels(int[][] reels)
        {
            List<List<int>> spinedReels = GetSpinedReels();
            List<List<int>> replaces = new List<List<int>>(spinedReels.Count);
            int reelsCount = reels.First().Length;
            for (int reel = 0; reel < reelsCount; reel++)
            {
                List<int> icons = new List<int>(Params.SlotColumns);
                for (int i = 0; i < Params.SlotColumns; i++)
                {
                    icons.Add(reels[i][reel]);
                }
                replaces.Add(icons);
            }
            return replaces;
        }
    }
}
