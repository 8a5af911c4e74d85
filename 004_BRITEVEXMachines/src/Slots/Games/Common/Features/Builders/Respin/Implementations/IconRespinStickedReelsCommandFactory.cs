/*
 * Finds the reels to hold during a respin. For each reel in the response's ViewReels, it counts
 * the cells whose icon value is one of the configured icon indexes. The result is the indexes of
 * the reels where that count reaches the per-reel threshold.
 */
using System;
using System.Collections.Generic;
using Evtero.Ext;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Contracts;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.Respin.Implementations
{
    public class IconRespinStickedReelsCommandFactory : IRespinStickedReelsCommandFactory
    {
        private readonly int[] _iconIndexes;
        private readonly int _iconsPerReel;
        
        public IconRespinStickedReelsCommandFactory (int[] iconIndexeses, int iconsPerReel = 1)
        {
            _iconIndexes = iconIndexeses;
            _iconsPerReel = iconsPerReel;
        }

        public int[] GetStickedReels(SpinResponseEx responseEx)
        {
            var stickedReels = new List<int>();
            for (var i = 0; i < responseEx.ViewReels.Count; i++)
            {
                var iconsCount = 0;
                for (var j = 0; j < responseEx.ViewReels[i].Count; j++)
                {
                    // This is a linear search of the configured indexes, so every matching cell on
                    // a reel adds one, including repeats of the same icon.
                    if (Array.IndexOf(_iconIndexes, responseEx.ViewReels[i][j]) > -1)
                    {
                        iconsCount++;
                    }
                }

                // With a threshold of 2 and icons {5}, a reel [5, 3, 5] counts 2 and is held,
                // while [5, 3, 1] counts 1 and is not. A threshold of 0 or less holds every reel.
                if (iconsCount >= _iconsPerReel)
                {
                    stickedReels.Add(i);
                }
            }

            return stickedReels.ToArrayOrSelf();
        }
    }
}
