/*
 * Adjusts the displayed view reels from the spin response's reels. On the target reel, an icon
 * within [min, max] whose same row on the source reel equals mask gets offset added, and icon 19
 * becomes 20 or 0 depending on that mask test. Then on reels 1 and 3, every 18 is replaced by a
 * random icon from 8 to 12, and if any was found a single 18 is placed back at a fixed row. The
 * checks read SpinResponse.ViewReels, while the writes go to the context's ViewReels.
 */
using System;
using System.Collections.Generic;
using BRITEVEX.Machines.SlotEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using ReelsEngine.BaseGame.Lines;
using Evtero;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class WorkItBorderIconReplacer : IIconReplacer
    {
        private readonly int _targetReel;
        private readonly int _sourceReel;
        private readonly int _min;
        private readonly int _max;
        private readonly int _mask;
        private readonly int _offset;

        /// <summary>
        /// One Random per instance, reused on every call.
        /// </summary>
        private readonly Random _random = new Random();

        public WorkItBorderIconReplacer(Dictionary<string, object> data)
        {
            _targetReel = data["targetReel"].Int();
            _sourceReel = data["sourceReel"].Int();
            _min = data["min"].Int();
            _max = data["max"].Int();
            _mask = data["mask"].Int();
            _offset = data["offset"].Int();
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var result = false;
            
            var targetReels = iconReplaceContext.ViewReels[_targetReel];
            
            for (var i = 0; i < targetReels.Count; i++)
            {
                // The conditions read the response reels, so earlier writes never affect later
                // checks. Row i must exist on the source reel too.
                var responseIcon = iconReplaceContext.SpinResponse.ViewReels[_targetReel][i];
                if (responseIcon >= _min && responseIcon <= _max &&
                    iconReplaceContext.SpinResponse.ViewReels[_sourceReel][i] == _mask)
                {
                    // With min 5, max 7, mask 3 and offset 10, response icon 6 beside source icon
                    // 3 becomes 16.
                    iconReplaceContext.ViewReels[_targetReel][i] = responseIcon + _offset;
                    result = true;
                }
                
                // This test is independent of the range test: if 19 lies in [min, max], this
                // branch overwrites the offset result.
                if (responseIcon == 19)
                {
                    if (iconReplaceContext.SpinResponse.ViewReels[_sourceReel][i] == _mask)
                    {
                        iconReplaceContext.ViewReels[_targetReel][i] = 20;
                    }
                    else
                    {
                        iconReplaceContext.ViewReels[_targetReel][i] = 0;
                    }

                    result = true;
                }
            }

            var hasWildOnFirstReel = false;
            // This reads the context reels, which already hold the target-reel writes when
            // targetReel is 1.
            for (var i = 0; i < iconReplaceContext.ViewReels[1].Count; i++)
            {
                if (iconReplaceContext.ViewReels[1][i] == 18)
                {
                    // Next(8, 13) excludes its upper bound, giving 8 to 12.
                    iconReplaceContext.ViewReels[1][i] = _random.Next(8, 13);
                    result = true;
                    hasWildOnFirstReel = true; 
                }
            }

            if (hasWildOnFirstReel)
            {
                // Any number of 18s collapse to one at row 0: 18s at rows 1 and 2 both become
                // random, and row 0 becomes 18.
                iconReplaceContext.ViewReels[1][0] = 18;
            }

            var hasWildOnSecondReel = false;
            for (var i = 0; i < iconReplaceContext.ViewReels[3].Count; i++)
            {
                if (iconReplaceContext.ViewReels[3][i] == 18)
                {
                    iconReplaceContext.ViewReels[3][i] = _random.Next(8, 13);
                    result = true;
                    hasWildOnSecondReel = true;
                }
            }

            if (hasWildOnSecondReel)
            {
                // The single 18 goes to row 2, so reel 3 needs at least three rows.
                iconReplaceContext.ViewReels[3][2] = 18;
            }

            return result;
        }
    }
}
