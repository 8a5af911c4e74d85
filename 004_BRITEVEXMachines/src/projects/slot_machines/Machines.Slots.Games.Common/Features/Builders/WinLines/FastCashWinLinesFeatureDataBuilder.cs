/*
 * Builds win-line animation data for a game where lines with LineIndex 0 whose first icon shows a
 * configured symbol are split out as fast-cash lines. CustomCalculateModelDto builds the all-lines
 * item, stores the fast-cash item in a field, builds framed items that leave those lines out, and
 * then CreateWinLineDto packs all three into a FastCashWinLineDto. Because CreateWinLineDto reads
 * the field, it has to run after the field is set in the same call. Flat icon indexes are decoded
 * against the number of view reels.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Ext;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines.LineConfigBuilder;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto;
using BRITEVEX.Machines.Slots.Games.Common.Features.Dto.WinLines;
using BRITEVEX.Machines.Slots.Games.Common.Features.FeatureEvent;
using BRITEVEX.Machines.Slots.Games.Common.Features.Wheel.FeaturesDataContract;
using Line = ReelsEngine.BaseGame.ReelNetAPI.Line;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public class FastCashWinLinesFeatureDataBuilder : WinLinesDataBuilder
    {
        /// <summary>
        /// Holds symbol values as stored in the view reels, compared with the symbol under a line's
        /// first icon. The constructor keeps the caller's array itself, so later changes to it show
        /// here.
        /// </summary>
        protected readonly int[] IconIndexes;

        /// <summary>
        /// Overwritten on each CustomCalculateModelDto call and read by CreateWinLineDto.
        /// </summary>
        protected AnimationLinesDataItem FastCashAnimationLinesData;

        public FastCashWinLinesFeatureDataBuilder(int[] iconIndexes)
        {
            if (iconIndexes == null || iconIndexes.Length == 0)
            {
                throw new ArgumentException("Parameter 'iconIndexes' can't be null or empty.");
            }

            IconIndexes = iconIndexes;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            WinLineDto winLineDto = null;

            // These casts throw InvalidCastException unless the context also implements
            // IWinLineData and IViewReelsData.
            var winLineData = (IWinLineData)featureContext;
            var viewReelsData = (IViewReelsData)featureContext;
            var animationAllLinesDataItem = CreateAnimationAllLinesDataItem(winLineData.GetCurrentWinLines(), viewReelsData.GetCurrentViewReels());
            FastCashAnimationLinesData = CreateFastCashAnimationLineDataItem(winLineData.GetCurrentWinLines(), viewReelsData.GetCurrentViewReels());
            var animationFramedLinesDataItems = CreateAnimationFramedLinesDataItems(winLineData.GetCurrentWinLines(), viewReelsData.GetCurrentViewReels());
            // A spin whose only wins are fast-cash lines still yields a DTO, because those lines
            // are absent from the framed items; with neither, null is returned.
            if (animationFramedLinesDataItems.Count > 0 || FastCashAnimationLinesData.IconsBatch.Count > 0)
            {
                var context = new LineConfigContext(IsFreespinSlotState(), IsIconBatch(animationAllLinesDataItem.IconsBatch));
                var lineConfigInfo = LineConfigBuilderContainer.GetLineConfigInfoBuilder(context);
                winLineDto = CreateWinLineDto(animationAllLinesDataItem, animationFramedLinesDataItems, featureContext, lineConfigInfo);
            }

            return winLineDto;
        }

        private AnimationLinesDataItem CreateFastCashAnimationLineDataItem(IReadOnlyList<Line> winLines, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLineDataItem = new AnimationLinesDataItem();
            // Only LineIndex 0 lines can become fast-cash lines, and only their first icon is
            // checked.
            var lines = Array.FindAll(winLines.ToArrayOrSelf(), line => line.LineIndex == 0);

            for (int i = 0; i < lines.Length; i++)
            {
                // With 5 view reels, flat index 7 gives reel 2 and row 1.
                int iconRealReelValue = lines[i].IconsIndexes[0] % viewReels.Count;
                int iconRealReelPositionValue = lines[i].IconsIndexes[0] / viewReels.Count;
                int iconSymbolValue = viewReels[iconRealReelValue][iconRealReelPositionValue];

                if (DoArrayContainsSymbolWithIndex(IconIndexes, lines[i].IconsIndexes[0], viewReels))
                {
                    // Each matching line adds a yellow line bound to its first icon together with
                    // that icon flagged true, so LinesBatch and IconsBatch grow in step.
                    animationLineDataItem.LinesBatch.Add(new global::ReelsEngine.Lines.ColoringLine(Color.Yellow, LineModel.GetSymbolBoundLine(lines[i].IconsIndexes[0]).Line));
                    animationLineDataItem.IconsBatch.Add(new IconIndex(iconRealReelValue, iconRealReelPositionValue, iconSymbolValue, true));
                }
            }

            return animationLineDataItem;
        }
        
        //Ignore indexed icons from winlines, because they are placed in the fast cash animation lines
        protected override List<AnimationLinesDataItem> CreateAnimationFramedLinesDataItems(IReadOnlyList<Line> winLines, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLinesDataItems = new List<AnimationLinesDataItem>();
            for (int i = 0; i < winLines.Count; i++)
            {
                // Three outcomes: a LineIndex 0 line on a configured symbol is skipped, other
                // LineIndex 0 lines use the special item, and every other line uses the excluded
                // item.
                if (winLines[i].LineIndex == 0)
                {
                    if (!DoArrayContainsSymbolWithIndex(IconIndexes, winLines[i].IconsIndexes[0], viewReels))
                    {
                        var lineDataItem = MakeSpecialLineDataItem(winLines[i], viewReels);
                        animationLinesDataItems.Add(lineDataItem);
                    }
                }
                else
                {
                    var lineDataItem = MakeExcludedLineDataItem(winLines[i], viewReels);
                    animationLinesDataItems.Add(lineDataItem);
                }
            }

            return animationLinesDataItems;
        }

        protected override WinLineDto CreateWinLineDto(AnimationLinesDataItem animationAllLinesDataItem, IReadOnlyList<AnimationLinesDataItem> animationLinesDataItems, IResponseFeatureContext featureContext, LineConfigInfo lineConfigInfo)
        {
            // Takes the fast-cash data from the field set earlier in CustomCalculateModelDto, not
            // from a parameter.
            return new FastCashWinLineDto(FastCashAnimationLinesData, animationAllLinesDataItem, animationLinesDataItems, string.Empty, lineConfigInfo, GetSoundModel());
        }

        private static bool DoArrayContainsSymbolWithIndex(int[] symbolsArray, int iconIndex, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            int count = symbolsArray.Length;
            int iconRealReelValue = iconIndex % viewReels.Count;
            int iconRealReelPositionValue = iconIndex / viewReels.Count;
            int iconSymbolValue = viewReels[iconRealReelValue][iconRealReelPositionValue];
            // Linear scan that returns on the first match, so the order of symbolsArray and any
            // duplicates in it do not change the result.
            for (int i = 0; i < count; i++)
            {
                if (symbolsArray[i] == iconSymbolValue)
                {
                    return true;
                }
            }

            return false;
        }
    }
}
