using System;

namespace ReelsEngine.Components
{
    /// <summary>
    /// The value of an entity's Cached component: the reel and line of the cache cell the entity stands in.
    /// It is the (reel, line) pair the engine's systems read (EntityCacheMappingSystem, AfterBrakingSystem), named.
    /// </summary>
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
