/*
 * Searches the visible reel grid for the block of icons that forms a superstack. It tries every
 * block size from the whole reel area down to MinStackSize, and every placement of each size. A
 * block counts only when GetSuperStackIconId returns an id other than -1 and
 * WinLinesContainStackIcons accepts it; the first such block is returned.
 */
using System.Collections.Generic;
using System.Linq;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Common.SuperStacks
{
    public class SuperStackDetector : BaseStackDetector
    {
        //in reel/ordinal numbers, not in pixels
        public SuperStackDetector(Size minStackSize, Size reelAreaSize, List<int> wildIconIds) : base(minStackSize, reelAreaSize, wildIconIds)
        {
            MinStackSize = minStackSize;
            ReelAreaSize = reelAreaSize;
            WildIconIds = wildIconIds;
        }

        /// <summary>
        /// Returns the largest superstack whose icons are part of a win, or an empty description otherwise
        /// </summary>
        public SuperStackDescription GetSuperStack(List<List<int>> viewReels, List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines)
        {
            // With no win lines, no search is made and an empty description comes back.
            if (winLines.Count == 0)
            {
                return new SuperStackDescription();
            }
            var reelsList = ConvertViewReelsToPlainList(viewReels);

            WinLinesIconCollection = winLines.SelectMany(p => p.IconsIndexes).Distinct().ToList();

            // Width is reduced in the outer loop, so wider blocks are tried before taller ones.
            // With a 5x3 area and a 2x2 minimum, the order starts with 5x3 at (0,0), then 5x2 at
            // (0,0) and (0,1), then 4x3 at (0,0) and (1,0).
            for (var width = ReelAreaSize.Width; width >= MinStackSize.Width; width--)
            {
                for (var height = ReelAreaSize.Height; height >= MinStackSize.Height; height--)
                {
                    var excessWidth = ReelAreaSize.Width - width;
                    var excessHeight = ReelAreaSize.Height - height;
                    for (var x = 0; x <= excessWidth; x++)
                    {
                        for (var y = 0; y <= excessHeight; y++)
                        {
                            var iconInfos = SelectIconSubgroup(reelsList, new Point(x, y), new Size(width, height));

                            var stackIconId = GetSuperStackIconId(iconInfos);

                            if (stackIconId == -1 || !WinLinesContainStackIcons(iconInfos)) continue;
                            // A block that resolves to a wild icon takes its icon id from
                            // GetIconIdForStackedWild, using the win lines and all reel icons.
                            if (IsWild(stackIconId))
                            {
                                stackIconId = GetIconIdForStackedWild(winLines, reelsList);
                            }

                            var returnStack = new SuperStackDescription
                            {
                                Position = new Point(x, y),
                                Size = new Size(width, height),
                                IconId = stackIconId
                            };

                            returnStack.StackIcons.AddRange(iconInfos);

                            returnStack.AdditionalIcons.AddRange(GetAdditionalStackItems(reelsList, returnStack));

                            return returnStack;
                        }
                    }
                }
            }

            return new SuperStackDescription();
        }
    }
}
