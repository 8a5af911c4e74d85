/*
 * Copies entity-cache entries between reel and line slots. Map records that a referencing (reel,
 * line) slot should mirror a source (reel, line) slot. When Update sees an entity tagged Cached
 * with a source tuple, it removes the tag and copies the cache entry at the source to every
 * recorded referencing slot. It then forgets that source's mappings. ClearReferences drops all
 * pending mappings.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;
using ReelsEngine.Entities;

namespace ReelsEngine.Systems
{
    public class EntityCacheMappingSystem : AbstractSystem
    {
        /// <summary>
        /// Maps each source slot to its referencing slots. Tuple equality compares values, so Map
        /// calls with equal numbers reuse one set, and the HashSet ignores repeated targets.
        /// </summary>
        private readonly IDictionary<Tuple<int, int>, ISet<Tuple<int, int>>> _references;
        
        private readonly IEntityCache _entityCache;

        private readonly Index _cachedIndex;
        private readonly IArrayHolder<Entity> _cachedHolder;

        public EntityCacheMappingSystem(Engine engine, IEntityCache entityCache) : base(engine)
        {
            _references = new Dictionary<Tuple<int, int>, ISet<Tuple<int, int>>>();
            _entityCache = entityCache;

            _cachedIndex = engine.GetComponentIndex(ComponentNames.Cached);
            var cachedFilter = engine.GetFilterByIndex(_cachedIndex);
            _cachedHolder = engine.GetEntities(cachedFilter);

        }
        public void Map(int reelIndex, int lineIndex, int referencingReelIndex, int referencingLineIndex)
        {
            var pair = new Tuple<int, int>(reelIndex, lineIndex);
            var referencingPair = new Tuple<int, int>(referencingReelIndex, referencingLineIndex);
            ISet<Tuple<int, int>> referencingPairs;
            // Creates the target set when a source is seen for the first time.
            if (!_references.TryGetValue(pair, out referencingPairs))
            {
                referencingPairs = new HashSet<Tuple<int, int>>();
                _references[pair] = referencingPairs;
            }
            referencingPairs.Add(referencingPair);
        }
        public void ClearReferences()
        {
            _references.Clear();
        }

        public override void Update(GameTime time)
        {
            var array = _cachedHolder.Array;
            foreach (var entity in array)
            {
                var pair = entity.Get<Tuple<int, int>>(_cachedIndex);
                // Removing the tag takes the entity out of the Cached filter, so each tag is acted
                // on once.
                entity.RemoveComponent(ComponentNames.Cached);
                ISet<Tuple<int, int>> referencingPairs;
                // A source with no mappings leaves referencingPairs null; the entity only loses
                // its tag.
                _references.TryGetValue(pair, out referencingPairs);
                if (referencingPairs != null)
                {
                    foreach (var referencingPair in referencingPairs)
                    {
                        _entityCache[referencingPair.Item1, referencingPair.Item2] =
                            _entityCache[pair.Item1, pair.Item2];
                    }
                    // Mappings are one-shot. A later Cached tag for the same source copies nothing
                    // until Map is called again.
                    _references.Remove(pair);
                }
            }
            
        }
    }
}
