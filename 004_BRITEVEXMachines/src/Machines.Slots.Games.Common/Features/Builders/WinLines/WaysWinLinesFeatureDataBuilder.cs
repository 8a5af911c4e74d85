/*
 * Builds the per-spin animation data for ways-style wins, where each win line is a set of flat
 * icon indexes rather than a drawn payline. The all-lines item merges the icons of every win line
 * into one deduplicated set, while the framed items keep one entry per win line. A coloring line
 * takes its color from the first non-wild symbol of its icons and its shape from one chosen icon.
 * Flat indexes are decoded against the reel count of the engine, which is cast to ReelEngineBase.
 */
using System.Collections.Generic;
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components.Actions.NoWinLines;
using ColoringLine = ReelsEngine.Lines.ColoringLine;

namespace BRITEVEX.Machines.Slots.Games.Common.Features.Builders.WinLines
{
    public class WaysWinLinesFeatureDataBuilder : WinLinesDataBuilder
    {
        protected override AnimationLinesDataItem CreateAnimationAllLinesDataItem(IReadOnlyList<Line> winLines, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLinesDataItem = new AnimationLinesDataItem();
            // Keeps first-seen order, so an icon shared by several ways is listed once: lines
            // {0,5} and {0,6} give 0, 5, 6.
            var iconWinLinesFrameIndexesCollection = new List<int>();
            for (int i = 0; i < winLines.Count; i++)
            {
                foreach (int iconsIndex in winLines[i].IconsIndexes)
                {
                    if (!iconWinLinesFrameIndexesCollection.Contains(iconsIndex))
                    {
                        iconWinLinesFrameIndexesCollection.Add(iconsIndex);
                    }
                }
            }

            AddAdditionalIconsBatches(animationLinesDataItem, iconWinLinesFrameIndexesCollection, viewReels);
            AddIconsFrames(animationLinesDataItem, iconWinLinesFrameIndexesCollection, viewReels, null, false);
            return animationLinesDataItem;
        }

        protected override List<AnimationLinesDataItem> CreateAnimationFramedLinesDataItems(IReadOnlyList<Line> winLines, IReadOnlyList<IReadOnlyList<int>> viewReels)
        {
            var animationLinesDataItems = new List<AnimationLinesDataItem>();
            for (int i = 0; i < winLines.Count; i++)
            {
                var lineDataItem = new AnimationLinesDataItem();
                // One item per win line, even when lines share icons, so each way can be framed
                // and animated on its own.
                AddIconsFrames(lineDataItem, winLines[i].IconsIndexes, viewReels, null, true);
                AddIconsAnimations(lineDataItem, winLines[i].IconsIndexes, viewReels, null);
                animationLinesDataItems.Add(lineDataItem);
            }

            return animationLinesDataItems;
        }

        protected override ColoringLine CreateColoringLine(IReadOnlyList<int> icons, int currentIconPositionIndex, int currentIconDrawId, IReadOnlyList<IReadOnlyList<int>> viewReels, bool useColorOfFirstIcon = true)
        {
            // Fallback color from the draw id, kept when useColorOfFirstIcon is false or when
            // every icon of the line is wild.
            Color color = NoWinLinesUtils.GetBoundColor(currentIconDrawId, LineModel);
            for (int k = 0; useColorOfFirstIcon && k < icons.Count; k++)
            {
                // Flat indexes are row-major across reels: with ReelCount 5, index 12 gives reel 2
                // and row 2. The cast throws InvalidCastException if ReelEngine is not a
                // ReelEngineBase.
                int iconRealReelValue = icons[k] % ((ReelEngineBase)ReelEngine).ReelConfig.ReelCount;
                int iconRealReelPositionValue = icons[k] / ((ReelEngineBase)ReelEngine).ReelConfig.ReelCount;
                int symbol = viewReels[iconRealReelValue][iconRealReelPositionValue];
                if (!SlotParams.WildIcons.Contains(symbol))
                {
                    color = NoWinLinesUtils.GetBoundColor(symbol, LineModel);
                    break;
                }
            }

            // The line shape comes from the icon at currentIconPositionIndex, whichever icon chose
            // the color.
            return new ColoringLine(color, LineModel.GetSymbolBoundLine(icons[currentIconPositionIndex]).Line);
        }
    }
}
