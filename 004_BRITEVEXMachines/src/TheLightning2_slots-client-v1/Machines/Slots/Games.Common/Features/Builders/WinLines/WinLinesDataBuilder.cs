/*
 * Builds a WinLineDto from the current win lines and visible reels, which it reads by casting the
 * feature context to IWinLineData and IViewReelsData, so the context has to implement both. It
 * makes one all-lines item and one item per win line from the same inputs, then hands both to
 * BuildWinLineDto. Line index 0 marks a special scatter or bonus win; other indices are 1-based
 * payline numbers.
 */
using System;
using System.Collections.Generic;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    [Obsolete("use WinLineCombinationDataBuilder instead")]
    public class WinLinesDataBuilder : WinLinesDataBuilderBase
    {
        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            // Both casts throw InvalidCastException when the context does not implement the
            // interface.
            var winLineData = (IWinLineData)featureContext;
            var viewReelsData = (IViewReelsData)featureContext;

            var animationAllLinesDataItem = CreateAnimationAllLinesDataItem(winLineData.GetCurrentWinLines(),
                viewReelsData.GetCurrentViewReels());
            var animationFramedLinesDataItems =
                CreateAnimationFramedLinesDataItems(winLineData.GetCurrentWinLines(),
                    viewReelsData.GetCurrentViewReels());

            return BuildWinLineDto(featureContext, animationFramedLinesDataItems, animationAllLinesDataItem);
        }

        /// <summary>
        /// Produces exactly one item per win line in input order, so every win line yields an item,
        /// even a special line that ends up empty, and this keeps the list non-empty for
        /// BuildWinLineDto whenever there are win lines.
        /// </summary>
        protected virtual List<AnimationLinesDataItem> CreateAnimationFramedLinesDataItems(IReadOnlyList<Line> winLines,
            IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var linesDataItems = new List<AnimationLinesDataItem>();
            for (int i = 0; i < winLines.Count; i++)
            {
                if (winLines[i].LineIndex == 0) //special line
                {
                    var currentLineDataItem = MakeSpecialLineDataItem(winLines[i], viewReels);
                    linesDataItems.Add(currentLineDataItem);
                }
                else //simple win line
                {
                    var currentLineDataItem = MakeExcludedLineDataItem(winLines[i], viewReels);
                    linesDataItems.Add(currentLineDataItem);
                }
            }
            return linesDataItems;
        }

        protected AnimationLinesDataItem MakeExcludedLineDataItem(Line winLine, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            int winLineIndex = winLine.LineIndex - 1;
            return GetAnimationLinesDataItem(winLine.IconsIndexes, viewReels, winLineIndex);
        }

        /// <summary>
        /// Flat icon indices are row-major over reelsCount reels, and viewReels is indexed
        /// [reel][row]; with 5 reels, index 7 is reel 7 % 5 = 2, row 7 / 5 = 1. Only the first icon
        /// decides whether the line is treated as special.
        /// </summary>
        protected AnimationLinesDataItem MakeSpecialLineDataItem(Line winLine, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLinesDataItem = new AnimationLinesDataItem();
            var reelsCount = ReelEngine.ReelConfig.ReelCount;
            var line = IsSpecialLine(viewReels[winLine.IconsIndexes[0]%reelsCount][winLine.IconsIndexes[0]/reelsCount])
                ? winLine
                : null;

            // line is null when the first icon is not scatter or bonus, and the returned item then
            // stays empty.
            if (line?.IconsIndexes != null)
            {
                // Passes true for useColorOfFirstIcon, but the base CreateColoringLine ignores the
                // flag and always draws yellow; only an override can use it.
                AddIconsFrames(animationLinesDataItem, line.IconsIndexes, viewReels, null, true);
                // No filter is passed, so every icon of the special line is animated.
                AddIconsAnimations(animationLinesDataItem, line.IconsIndexes, viewReels);
            }

            return animationLinesDataItem;
        }
    }
}
