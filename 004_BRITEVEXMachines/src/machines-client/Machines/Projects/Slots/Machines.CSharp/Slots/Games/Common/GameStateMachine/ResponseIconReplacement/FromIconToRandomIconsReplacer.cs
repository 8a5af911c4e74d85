/*
 * Replaces configured icons with a random pick from a per-icon candidate array. The grid is
 * scanned cell by cell. Any icon that is a dictionary key is replaced once, and the new value is
 * not checked again in the same pass.
 */
using System;
using System.Collections.Generic;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    internal class FromIconToRandomIconsReplacer : IIconReplacer
    {
        private readonly Dictionary<int, int[]> _replaceIcons;
        /// <summary>
        /// One Random is created per replacer and reused across calls and cells.
        /// </summary>
        private readonly Random _random;

        public FromIconToRandomIconsReplacer(Dictionary<int, int[]> replaceIcons)
        {
            _replaceIcons = replaceIcons;
            _random = new Random();
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;
            for (var reelIndex = 0; reelIndex < iconReplaceContext.ViewReels.Count; reelIndex++)
            {
                for (var lineIndex = 0; lineIndex < iconReplaceContext.ViewReels[reelIndex].Count; lineIndex++)
                {
                    if (_replaceIcons.ContainsKey(iconReplaceContext.ViewReels[reelIndex][lineIndex]))
                    {
                        var iconNumber = iconReplaceContext.ViewReels[reelIndex][lineIndex];
                        // Next(0, Length) excludes its upper bound, so any candidate can be
                        // chosen. Example: with {7: [1, 2, 3]}, a 7 becomes 1, 2 or 3. An empty
                        // candidate array makes index 0 out of range.
                        iconReplaceContext.ViewReels[reelIndex][lineIndex] = _replaceIcons[iconNumber][_random.Next(0, _replaceIcons[iconNumber].Length)];
                        hasChanges = true;
                    }
                }
            }
            return hasChanges;
        }
    }
}
