/*
 * Pairs a reel index and a line index on top of Tuple, so equality and hashing are Tuple's
 * component-wise ones. ReelIndex and LineIndex rename Item1 and Item2.
 */
using System;

namespace ReelsEngine.Components
{
    public class EntityCachePosition : Tuple<int, int>
    {
        public EntityCachePosition(int reelIndex, int lineIndex) : base(reelIndex, lineIndex)
        {
        }

        public int ReelIndex
        {
            get { return Item1; }
        }

        public int LineIndex
        {
            get { return Item2; }
        }
    }
}
