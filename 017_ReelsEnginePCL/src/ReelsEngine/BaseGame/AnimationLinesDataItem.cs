/*
 * Holds one batch of coloring lines, icon indices and Wilds ints. The lists are created once and
 * can only be filled, never replaced.
 */
using System.Collections.Generic;
using ReelsEngine.Lines;

namespace ReelsEngine.BaseGame
{
    public class AnimationLinesDataItem
    {
        public readonly List<ColoringLine> LinesBatch = new List<ColoringLine>();

        public readonly List<IconIndex> IconsBatch = new List<IconIndex>();

        public readonly List<int> Wilds = new List<int>();
    }
}
