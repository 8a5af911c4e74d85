/*
 * Reel layout settings for the line allocator: reel and line counts, symbol offset and size,
 * per-reel offsets, and slot, frame and pushpin sizes.
 */
using Evtero;

namespace BRITEVEX.Machines.Slots.LineAllocator.Configs
{
    public class ReelsConfig
    {
        public int ReelCount;
        public int LineCount;
        public Vector2D SymbolOffset;
        public Vector2D SymbolSize;
        public float[] ReelOffset;
        public Size SlotSize;
        public Size FrameSize;
        public Size PushpinSize;

        /// <summary>
        /// ReelOffset starts empty here, so indexing it by reel fails until it is replaced with a
        /// sized array.
        /// </summary>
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
            // One zeroed offset per reel. A reelCount of 0 gives an empty array, and a negative
            // count throws.
            ReelOffset = new float[reelCount];
        }
    }
}
