/*
 * Turns a spin's win combinations for one game field into a win line model. Combinations are
 * selected by game field and renumbered through the optional line mapping, then optionally
 * filtered and sorted. The result feeds both one combined item that shows every win and one item
 * per combination, and both go to the base's BuildWinLineDto. The joint flag decides whether
 * numbered lines are drawn as line paths or only as icon frames.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.WinLineCombination
{
    using System.Collections.Generic;
    using System.Linq;
    using Builders.WinLines;
    using Contract;
    using Dto;
    using FeatureEvent;
    using Info;
    using Networking.Infos;
    using Newtonsoft.Json;
    using Utils;
    using Evtero.Ext;
    using ReelsEngine.BaseGame;
    using ReelsEngine.Lines;
    using global::BRITEVEX.Machines.Slots.Components.MultiEngine;

    public class WinLineCombinationDataBuilder : WinLinesCombinationDataBuilderBase
    {
        protected readonly int GameFieldIndex;

        /// <summary>
        /// When null, line ids are kept as they come from the response.
        /// </summary>
        private readonly WinLinesMapping? _winLinesMapping;
        protected readonly IWinLineCombinationFilter Filter;
        protected readonly IComparer<CombinationInfo> Sorter;
        private readonly bool _withJoints;

        public WinLineCombinationDataBuilder(IIconsProvider iconsOnGeneralWin,
                                            WinLinesMapping? winLinesMapping = null, 
                                            int gameFieldIndex = 0,
                                            IWinLineCombinationFilter filter = null,
                                            IComparer<CombinationInfo> sorter = null,
                                            bool withJoints = true) : base(iconsOnGeneralWin)
        {
            _winLinesMapping = winLinesMapping;
            GameFieldIndex = gameFieldIndex;
            Filter = filter;
            Sorter = sorter;
            _withJoints = withJoints;
        }

        public override IFeatureModelDto CustomCalculateModelDto(IResponseFeatureContext featureContext)
        {
            var winLines = GetWinLines(featureContext);

            var allItem = CreateAllLinesAnimationDataItem(winLines, featureContext.CurrentResponse);
            var linesItems = CreateFramedLinesAnimationDataItems(winLines);

            return BuildWinLineDto(featureContext, linesItems, allItem);
        }

        protected virtual CombinationInfo[] GetWinLines(IResponseFeatureContext featureContext)
        {
            // Renumbering happens first, so the filter and sorter see the corrected line ids.
            var winLines = featureContext.CurrentResponse.Combination.GetAll().ByGameFields(GameFieldIndex).Select(CorrectLineIdByGameField).ToArray();
            if (Filter != null)
            {
                winLines = winLines.Where(l => Filter.Filter(l, SlotParams)).ToArray();
            }

            if (Sorter != null)
            {
                // Array.Sort is not stable, so combinations the sorter ranks equal may change
                // order.
                System.Array.Sort(winLines, Sorter);
            }

            return winLines;
        }
        
        protected CombinationInfo CorrectLineIdByGameField(CombinationInfo combination)
        {
            if (!_winLinesMapping.HasValue)
            {
                return combination;
            }

            return new CombinationInfo(new GameNRE.Model.NreCombinationInfo
            {
                id = combination.Id,
                lineId = combination.LineId == 0 ? 0 : combination.LineId - _winLinesMapping.Value.SequentialStartingIndex + 1,
            }, combination.Icons);
        }

        /// <summary>
        /// Builds one item for all wins: with joints each numbered line adds its path, without
        /// joints each combination's icon frames are merged and deduplicated through the comparer,
        /// and extra icon batches are added for every combination either way.
        /// </summary>
        private AnimationLinesDataItem CreateAllLinesAnimationDataItem(CombinationInfo[] winLines, Networking.Model.SpinResponseEx response)
        {
            var coloringLineComparer = new ColoringLineComparer();
            var item = new AnimationLinesDataItem();
            IEnumerable<ColoringLine> coloringLines = null;
            foreach (var winLine in winLines)
            {
                var combinationInfo = winLine;
                if (combinationInfo.LineId != 0 && _withJoints)
                {
                    item.LinesBatch.Add(LineModel.GetLine(winLine.LineId - 1));
                }
                if (!_withJoints)
                {
                    var framedItem = new AnimationLinesDataItem();
                    AddIconsFrames(framedItem, winLine.Icons, null, true);
                    // Union is deferred, so the merged frames are only enumerated when they are
                    // added after the loop.
                    coloringLines = coloringLines == null ? framedItem.LinesBatch : coloringLines.Union(framedItem.LinesBatch, coloringLineComparer);
                }
                AddAdditionalIconsBatches(item, combinationInfo.Icons, response);
            }
            if (coloringLines != null)
            {
                item.LinesBatch.AddRange(coloringLines);
            }
            return item;
        }

        private List<AnimationLinesDataItem> CreateFramedLinesAnimationDataItems(CombinationInfo[] winLines)
        {
            var result = new List<AnimationLinesDataItem>();

            foreach (var winLine in winLines)
            {
                if (winLine.LineId == 0 || IsSpecialLine(winLine) || !_withJoints)
                {
                    result.Add(CreateWithoutLineDataItem(winLine));
                }
                else
                {
                    result.Add(CreateExcludedLineDataItem(winLine));
                }
            }

            return result;
        }

        private AnimationLinesDataItem CreateWithoutLineDataItem(CombinationInfo winLine)
        {
            var animationItem = new AnimationLinesDataItem();

            // Passes true only when joints are off, the same value the combined item uses for its
            // frames in that mode.
            AddIconsFrames(animationItem, winLine.Icons, null, !_withJoints);
            AddIconsAnimations(animationItem, winLine.Icons, null);

            return animationItem;
        }

        private AnimationLinesDataItem CreateExcludedLineDataItem(CombinationInfo winLine)
        {
            var lineIndex = winLine.LineId - 1;

            return GetAnimationLinesDataItem(winLine.Icons, lineIndex);
        }
    }
}
