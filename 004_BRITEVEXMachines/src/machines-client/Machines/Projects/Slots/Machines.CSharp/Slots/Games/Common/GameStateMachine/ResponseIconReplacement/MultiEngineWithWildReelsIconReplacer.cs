/*
 * Fills whole reels with one special icon for multi-engine games that have wild reels. For each
 * configured engine index that will be the active game field, it looks up the reels listed for the
 * response's free-spin mode. Every row of those reels is overwritten with the special icon. If the
 * next spin will be regular, no reels are listed.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.MultiEngineWithWildReels;

namespace BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement
{
    public class MultiEngineWithWildReelsIconReplacer : IIconReplacer
    {
        private readonly int[] _engineIndexes;
        /// <summary>
        /// Each entry maps a free-spin mode id (Key) to the reel indexes (Value) that become wild
        /// in that mode.
        /// </summary>
        private readonly KeyValuePair<int, int[]>[] _reelsMapping;
        private readonly int _specialIconIndex;

        public MultiEngineWithWildReelsIconReplacer(int[] engineIndexes, KeyValuePair<int, int[]>[] reelsMapping, int specialIconIndex)
        {
            _engineIndexes = engineIndexes;
            _reelsMapping = reelsMapping;
            _specialIconIndex = specialIconIndex;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext)
        {
            var hasChanges = false;

            foreach (var engineIndex in _engineIndexes)
            {
                if (iconReplaceContext.EngineSwitcher.WillBeActiveGameField(engineIndex, iconReplaceContext.SpinResponse))
                {
                    CorrectInitialReelsByWildReelsFeature(iconReplaceContext.ViewReels, iconReplaceContext.SpinResponse);
                    // A change is reported whenever an engine will be active, even if
                    // GetSpecialReels returns no reels. With several active engines, the same
                    // reels are simply rewritten again.
                    hasChanges = true;
                }
            }

            return hasChanges;
        }

        private void CorrectInitialReelsByWildReelsFeature(List<List<int>> subViewReels,
            SpinResponseEx response)
        {
            foreach (var index in GetSpecialReels(response))
            {
                for (var i = 0; i < subViewReels[index].Count; i++)
                {
                    subViewReels[index][i] = _specialIconIndex;
                }
            }
        }

        private int[] GetSpecialReels(SpinResponseEx response)
        {
            // Once the next spin is regular, no reels are forced.
            if (response.Spin.NextSpinWillBeRegular)
            {
                return new int[0];
            }

            // The first entry whose key equals FreeSpinModeId wins. Example: with {3: [1, 2]} and
            // mode 3, reels 1 and 2 are filled entirely with the special icon.
            foreach (var reelsWithSpecialIcon in _reelsMapping)
            {
                if (reelsWithSpecialIcon.Key == response.FreeSpinModeId)
                {
                    return reelsWithSpecialIcon.Value;
                }
            }

            return new int[0];
        }
    }
}
