/*
 * Supplies this game's reel icon enumerator and adjusts its reel strips. The symbol enumerator
 * shares one Random with a replacement function and a sticky wild activator. Extra copies of the
 * last configured symbol are trimmed from the first initial reel. For wild free-spin modes the
 * last two reels are filled entirely with the wild symbol. CreateIconEnumerator sets the
 * replacement function that GetInitialReels uses for trimming, so it must run first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal class AliceReturnIconEnumeratorComponent : GameConfigIconEnumeratorComponent
    {
        public AliceReturnStickyWildActivator Activator;

        private Func<int, int> _replaceFunction;

        protected override IIconEnumerator CreateIconEnumerator()
        {
            Random rnd = new Random();
            // Replacement symbols range from 3 to 13 because Next's upper bound is exclusive; the
            // argument is ignored.
            _replaceFunction = ((int _) => rnd.Next(3, 14));
            Activator = new AliceReturnStickyWildActivator(GameEnvironment, AliceReturnConstants.RespinStickyMap);
            return new AliceReturnSymbolEnumerator(Params.SlotColumns, Params.SlotRows, Params.Symbols, rnd, _replaceFunction, Activator, null);
        }

        protected override List<List<int>> GetInitialReels()
        {
            List<List<int>> result = base.GetInitialReels();
            Symbol bigAlice = Params.Symbols.Last();
            List<int> initialReel = result[0];
            // Trimming happens only when the first reel holds more copies of the last symbol than
            // that symbol's Height.
            if (initialReel.Count((int r) => r == bigAlice.Index) > bigAlice.Height)
            {
                int bigAlicesCount = 0;
                // Walks from the end of the reel counting copies. Once the count passes Height,
                // every position from there to the start gets a random replacement: with Height 3
                // and copies at 9, 7, 6 and 5, indices 5 down to 0 are replaced.
                for (int i = initialReel.Count - 1; i >= 0; i--)
                {
                    if (initialReel[i] == bigAlice.Index)
                    {
                        bigAlicesCount++;
                    }
                    if (bigAlicesCount > bigAlice.Height)
                    {
                        initialReel[i] = _replaceFunction(0);
                    }
                }
            }
            result[0] = initialReel;
            return result;
        }

        protected override void OnStartFreeSpins(SpinResponseEx response)
        {
            if (AliceReturnConstants.WildFreespinIds.Contains(response.FreeSpinModeId))
            {
                List<List<int>> spinedReels = new List<List<int>>(FreeSpinReels.Count);
                // Every strip is cut to the shortest length, for example strips of 40, 38 and 42
                // all become 38 long.
                int realReelLength = FreeSpinReels.Select((List<int> r) => r.Count).Min();
                // With five reels, reels 0 to 2 keep the first realReelLength symbols of their
                // strips and reels 3 and 4 become all wild.
                int mergedIndex = FreeSpinReels.Count - 2;
                int wildIndex = Params.WildIcons[0];
                for (int i = 0; i < FreeSpinReels.Count; i++)
                {
                    if (i < mergedIndex)
                    {
                        spinedReels.Add(FreeSpinReels[i].GetRange(0, realReelLength));
                        continue;
                    }
                    spinedReels.Add(new List<int>(realReelLength));
                    for (int j = 0; j < realReelLength; j++)
                    {
                        spinedReels[i].Add(wildIndex);
                    }
                }
                GameEnvironment.IconEnumerator.SetSpinedReels(spinedReels);
                // Only for a StartGameResponseEx does the reel engine itself also get changed from
                // mergedIndex using the wild icon.
                if (response is StartGameResponseEx)
                {
                    AliceReturnUtils.ChangeEntireReels(GameEnvironment.ReelEngine, mergedIndex, wildIndex);
                }
            }
            else
            {
                base.OnStartFreeSpins(response);
            }
        }

        protected override void OnStopFreeSpins(SpinResponseEx response)
        {
            // Restores the regular strips in every mode, without calling the base method.
            GameEnvironment.IconEnumerator.SetSpinedReels(RegularSpinReels);
        }
    }
}
