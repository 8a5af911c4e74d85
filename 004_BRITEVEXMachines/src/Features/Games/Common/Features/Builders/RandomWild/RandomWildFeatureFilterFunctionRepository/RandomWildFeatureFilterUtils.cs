/*
 * Supplies filter functions that match the delegate RandomWildFeatureDataBuilder takes, so they
 * can be passed as method groups. The default accepts a cell whose icon is among the wild ids and
 * whose linear position appears in any win line's icon indexes. The other variant drops the win
 * line check.
 */
using System;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.RandomWild.RandomWildFeatureFilterRepository {
    public static class RandomWildFeatureFilterUtils {

        public static bool RandomWildFeatureFilterDefault(IResponseFeatureContext featureContext, int[] wildIconIds, int reelIndex, int lineIndex, int iconPosition) {
            // Because of the &&, the win lines are scanned only for cells that already hold a wild
            // icon.
            return IsViewReelsContainsWildIcons(featureContext, wildIconIds, reelIndex, lineIndex) && IsWinLineContainsPosition(featureContext, iconPosition);
        }

        public static bool RandomWildFeatureFilterIgnorePositionOnWinLines(IResponseFeatureContext featureContext, int[] wildIconIds, int reelIndex, int lineIndex, int iconPosition) {
            return IsViewReelsContainsWildIcons(featureContext, wildIconIds, reelIndex, lineIndex);
        }

        private static bool IsViewReelsContainsWildIcons(IResponseFeatureContext featureContext, int[] wildIconIds, int reelIndex, int lineIndex) {
            return Array.IndexOf(wildIconIds, featureContext.CurrentResponse.ViewReels[reelIndex][lineIndex]) > -1;
        }

        private static bool IsWinLineContainsPosition(IResponseFeatureContext featureContext, int iconPosition) {
            return featureContext.CurrentResponse.WinLines.Exists(info => info.IconsIndexes.Exists(i => i == iconPosition));
        }

    }
}
