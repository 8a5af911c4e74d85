/*
 * Rewrites drawable IDs on reel entities in place. Each entity whose drawable value appears in
 * beforeItems gets the value at the same position in afterItems. A reel of -1 or less affects
 * every reel; otherwise only entities with that reel index change. With beforeItems {4, 9} and
 * afterItems {30, 31}, a 9 becomes 31. If beforeItems holds duplicates, IndexOf takes the first.
 */
using ReelsEngine;
using System.Collections.Generic;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Games.Game313
{
    public static class WildSeasonsReelEngineExtension
    {
        public static void ForceUpdate(this ReelEngine engine, List<int> beforeItems, List<int> afterItems, int reel = -1)
        {
            var reelIndexComponentIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var reelFilter = engine.EntitiesEngine.GetFilterByIndex(reelIndexComponentIndex);
            var reelEntities = engine.EntitiesEngine.GetEntities(reelFilter);
            var reelEntityArray = reelEntities.Array;

            var drawableComponentIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            foreach (var reelEntity in reelEntityArray)
            {
                var reelIndex = reelEntity.Get<int>(reelIndexComponentIndex);

                var drawableComponent = reelEntity.Get<int>(drawableComponentIndex);

                if (beforeItems.Contains(drawableComponent) && (reel < 0 || reelIndex == reel))
                    reelEntity.Set<int>(drawableComponentIndex, afterItems[beforeItems.IndexOf(drawableComponent)]);
            }
        }
    }
}
