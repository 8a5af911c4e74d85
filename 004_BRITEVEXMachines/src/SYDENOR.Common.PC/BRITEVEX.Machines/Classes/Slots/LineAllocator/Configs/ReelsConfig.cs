using Evtero;

namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    /// <summary>
    /// The geometry of a machine's reels that the line allocator lays its lines over: the symbols' grid (its offset in the
    /// slot, a symbol's size, the reels' and lines' counts, each reel's vertical offset in symbols), the size of the whole
    /// slot, of a symbol's frame and of a line's pushpin (the marker at the line's ends).
    /// </summary>
    public class ReelsConfig
    {
        public int ReelCount;
        public int LineCount;
        public Vector2D SymbolOffset;
        public Vector2D SymbolSize;
        /// <summary>Each reel's vertical offset, in symbols (0 for a reel that starts at the grid's top).</summary>
        public float[] ReelOffset;
        public Size SlotSize;
        public Size FrameSize;
        public Size PushpinSize;

        public ReelsConfig()
        {
            ReelOffset = new float[0];
        }

        public ReelsConfig(int reelCount, int lineCount, Vector2D symbolOffset, Vector2D symbolSize, Size slotSize, Size frameSize, Size pushpinSize)
        {
            ReelCount = reelCount;
            LineCount = lineCount;
            SymbolOffset = symbolOffset;
            SymbolSize = symbolSize;
            SlotSize = slotSize;
            FrameSize = frameSize;
            PushpinSize = pushpinSize;
            ReelOffset = new float[reelCount];
        }
    }
}
