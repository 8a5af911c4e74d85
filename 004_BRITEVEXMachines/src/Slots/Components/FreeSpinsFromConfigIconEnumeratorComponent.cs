/*
 * Builds spin reel sets from the static and free-spin configs and, on start, gives the icon
 * enumerator the free-spin set during regular free spins and the regular set otherwise.
 * CreateSpinnedReels turns per-column icon strips into rows, starting each column at its own
 * random offset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero;
using ReelsEngine.Info.FreeSpins;
using BRITEVEX.Machines.Config;
using BRITEVEX.Machines.Slots.Info;

namespace BRITEVEX.Machines.Slots.Components
{
    internal class FreeSpinsFromConfigIconEnumeratorComponent : FreeSpinsTruncatedIconEnumeratorComponent
    {
        protected override void OnStart()
        {
            base.OnStart();

            GameEnvironment.IconEnumerator.SetSpinedReels(GameEnvironment.SlotState.IsRegularFreespins ? _freeSpinReels : _regularSpinReels);
        }

        protected override List<List<int>> GetRegularSpinReels()
        {
            return CreateSpinnedReels(GameEnvironment.GameConfig.StaticConfig.SpinedReels);
        }

        protected override List<List<int>> GetFreeSpinReels()
        {
            return CreateSpinnedReels(GameEnvironment.GameConfig.FreeSpinConfig.SpinedReels);
        }

        /// <summary>
        /// Takes one strip per column and returns spinsCount rows of Params.SlotColumns icons. Null
        /// or empty input gives an empty list, and fewer strips than columns makes the indexing
        /// below fail.
        /// </summary>
        private List<List<int>> CreateSpinnedReels(IList<int[]> additionalSpinedReels)
        {
            var reels = new List<List<int>>();
            if (additionalSpinedReels == null || additionalSpinedReels.Count == 0)
                return reels;

            var spinsCount = additionalSpinedReels.First().Length;
            // Uses the shortest strip length, so every column index stays in range.
            spinsCount = additionalSpinedReels.Select(additionalSpinedReel => additionalSpinedReel.Length).Concat(new[] { spinsCount }).Min();

            var spinTimes = new int[Params.SlotColumns];
            var random = new Random();
            for (var i = 0; i < spinTimes.Length; i++)
            {
                spinTimes[i] = random.Next(0, spinsCount);
            }

            for (var i = 0; i < spinsCount; i++)
            {
                var reel = new List<int>(Params.SlotColumns);
                for (var j = 0; j < Params.SlotColumns; j++)
                {
                    // Wraps around the shortened strip; for example, spinsCount 4 and offset 3
                    // give indexes 3, 0, 1 and 2 for rows 0 to 3.
                    var index = (i + spinTimes[j]) % spinsCount;
                    reel.Add(additionalSpinedReels[j][index]);
                }

                reels.Add(reel);
            }
            return reels;
        }
    }
}
