/*
 * Overwrites whole reels of the view with the special icon when any listed engine's game field
 * will be active on the next spin, taking the reels from the progress mapping. The replacer
 * reports true if at least one engine matched, telling the caller the view was changed.
 */
using System.Collections.Generic;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Games.Common.GameStateMachine.ResponseIconReplacement;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.GameFieldsTranstition.IconReplacer {
    public class SpecialIconViewReelsReplacerByGameField : IIconReplacer {
        private readonly int[] _engineIndexes;
        private readonly SpecialIconViewReelsReplacerByGameFieldDto[] _reelsMapping;
        private readonly int _progressiveId;
        private readonly int _specialIconIndex;

        public SpecialIconViewReelsReplacerByGameField(int[] engineIndexes, SpecialIconViewReelsReplacerByGameFieldDto[] reelsMapping, int progressiveId, int specialIconIndex) {
            _engineIndexes = engineIndexes;
            _reelsMapping = reelsMapping;
            _progressiveId = progressiveId;
            _specialIconIndex = specialIconIndex;
        }

        public bool TryReplaceIcons(IconReplaceContext iconReplaceContext) {
            bool result = false;
            foreach (int engineIndex in _engineIndexes) {
                // Each matching engine repeats the same overwrite over the same reels, so several
                // matches give the same view as one.
                if (iconReplaceContext.EngineSwitcher.WillBeActiveGameField(engineIndex, iconReplaceContext.SpinResponse)) {
                    CorrectInitialReelsByWildReelsFeature(iconReplaceContext.ViewReels, iconReplaceContext.SpinResponse);
                    result = true;
                }
            }
            return result;
        }

        private void CorrectInitialReelsByWildReelsFeature(List<List<int>> subViewReels, SpinResponseEx response) {
            int[] specialReels = SpecialIconViewReelsReplacerUtils.GetSpecialReels(response, _reelsMapping, _progressiveId);
            foreach (int reelIndex in specialReels) {
                // Reel indexes from the mapping address subViewReels directly, so they must fall
                // inside its range; every row of each such reel is replaced.
                for (int i = 0; i < subViewReels[reelIndex].Count; i++) {
                    subViewReels[reelIndex][i] = _specialIconIndex;
                }
            }
        }
    }
}
