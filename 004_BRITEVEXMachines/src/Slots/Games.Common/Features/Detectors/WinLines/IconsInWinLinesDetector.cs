/*
 * Triggers when a configured icon sits on a configured reel at a position covered by one of the
 * current win lines. The reel and icon pairs come from ReelsIconInfo and are matched through
 * DetectReelsIconInfoOnViewReelsCommand, with DetectIconInWinLines as its per-reel test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Base;
using BRITEVEX.Machines.Slots.Games.Common.Commands.Predicates;
using BRITEVEX.Machines.Slots.Games.Common.Features.Abstract;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.Icons;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using Linq.Extras;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Detectors.WinLines
{
    public class IconsInWinLinesDetector : FeatureDetectorBase
    {
        private readonly ReelsIconInfo[] _reelsIconInfos;

        public IconsInWinLinesDetector(params ReelsIconInfo[] reelsIconInfos)
        {
            if (reelsIconInfos == null || reelsIconInfos.Length == 0)
                throw new ArgumentException($"Parameter '{nameof(reelsIconInfos)}' can't be null or empty.");
            _reelsIconInfos = reelsIconInfos;
        }

        protected override bool CustomDetect(IResponseFeatureContext featureContext)
        {
            var winLines = featureContext.GetCurrentWinLines();
            var viewReels = featureContext.GetCurrentViewReels();
            var isExistMatch = false;
            // Without win lines the command is never built and the result is false.
            if (winLines.Count > 0)
                isExistMatch = new DetectReelsIconInfoOnViewReelsCommand(_reelsIconInfos, viewReels, (viewReelsList, reelIndexes, iconIndex) =>
                    DetectIconInWinLines(viewReelsList, reelIndexes, winLines, iconIndex)).GetCommandResult();
            return isExistMatch;
        }

        /// <summary>
        /// Checks every visible position of each given reel. It needs both a win line containing
        /// that position's linear index and the icon at that position equal to iconIndex.
        /// </summary>
        bool DetectIconInWinLines(IReadOnlyList<IReadOnlyList<int>> viewReels, IEnumerable<int> reelIndexes, IReadOnlyList<Line> winLines, int iconIndex)
        {
            var isFind = false;
            foreach (var reelIndex in reelIndexes)
            {
                for (var lineIndex = 0; lineIndex < viewReels[reelIndex].Count; lineIndex++)
                {
                    var icon = viewReels[reelIndex][lineIndex];
                    // The linear index is built from the reel and row index together with the
                    // number of reels, and is compared against the positions each win line lists.
                    if (winLines.IndexOf(winline => winline.IconsIndexes.Exists(position => 
                        position == LinearMatrixUtils.GetLinearIndex(reelIndex, lineIndex, viewReels.Count))) > -1 && 
                        icon == iconIndex)
                    {
                        isFind = true;
                        // Leaves only the row loop; the remaining reels are still scanned, but
                        // isFind cannot become false again.
                        break;
                    }
                }
            }
            return isFind;
        }
    }
}
