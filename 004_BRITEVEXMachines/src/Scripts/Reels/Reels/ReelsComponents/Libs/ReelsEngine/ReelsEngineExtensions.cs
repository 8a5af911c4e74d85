/*
 * Shows or hides every reel icon with a given drawable id by setting the Visible component on each
 * matching entity.
 */
using System;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine
{
    public static class ReelsEngineExtensions
    {
        public static void SetIconVisibility(this ReelEngine engine, int iconIndex, bool isVisible)
        {
            var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var filter = engine.EntitiesEngine.GetFilterByIndex(reelIndex);
            // Every entity that has a reel index is scanned. The Position and Visible component
            // indices are looked up again inside the loop for each entity.
            var entitiesArray = engine.EntitiesEngine.GetEntities(filter).Array;
            var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            foreach (var entity in entitiesArray)
            {
                var drawableId = entity.Get<int>(drawableIndex);
                // Only entities with Y of 0 or more are changed, so entities at negative Y keep
                // their visibility. The iconIndex argument is compared with the drawable id, not
                // with the entity's position.
                if (entity.Get<Evtero.Vector2D>(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Position)).Y >= 0 && drawableId == iconIndex)
                {
                    entity.Set(engine.EntitiesEngine.GetComponentIndex(ComponentNames.Visible), isVisible);
                }
            }
        }
    }
}
