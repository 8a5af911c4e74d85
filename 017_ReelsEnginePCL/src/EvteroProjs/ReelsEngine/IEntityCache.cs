/*
 * Indexes entities by reel and line, returns a whole reel as an array, and offers a Try-style
 * lookup that reports success as a bool.
 */
using Evtero.Entities;

namespace ReelsEngine
{
    /**
     * Stores entities on reels.
     */
    public interface IEntityCache
    {
        Entity this[int reelIndex, int lineIndex] { get; set; }
        Entity[] this[int reelIndex] { get;}

        bool TryGetEntity(int reelIndex, int lineIndex, out Entity entity);
    }
}
