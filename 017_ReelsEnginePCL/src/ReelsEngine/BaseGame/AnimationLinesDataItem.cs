using System.Collections.Generic;
using ReelsEngine.Lines;

namespace ReelsEngine.BaseGame
{
    /// <summary>One step of a win animation: the lines drawn, the icons animated, and the reels held by wilds.</summary>
    public class AnimationLinesDataItem
    {
        public readonly List<ColoringLine> LinesBatch = new List<ColoringLine>();

        public readonly List<IconIndex> IconsBatch = new List<IconIndex>();

        public readonly List<int> Wilds = new List<int>();
    }
}
