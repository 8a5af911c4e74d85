/*
 * Provides extension methods that keep sticky icons as entities in the reel engine's entity
 * engine, marked with StickyIconSystem.StickyIconMarker. Each entity holds a reel index, line
 * index and drawable index, and lookups scan the marked entities to match on those values. Callers
 * create entities for cells that should stay and look them up to avoid duplicates.
 * ApplyStickyWilds copies their drawables onto the stopped reel entities, and
 * RemoveAllStickyIconEntities unregisters them all.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.Components;
using Evtero;
using Evtero.Entities;
using System;
using Evtero.Ext;

namespace BRITEVEX.Machines.Slots.Games.Common.StickyIcons
{
    public static class ReelEngineExtension
    {
        /// <summary>
        /// Returns the entities selected by a filter on the sticky marker component. Every other
        /// helper here starts from this set.
        /// </summary>
        public static IArrayHolder<Entity> GetStickyEntities(this Engine engine)
        {
            var stickyIndex = engine.GetComponentIndex(StickyIconSystem.StickyIconMarker);
            var filter = engine.GetFilterByIndex(stickyIndex);
            var entities = engine.GetEntities(filter);
            return entities;
        }

        public static Entity GetStickyIconEntity(this ReelEngine engine, int reel, int line, int drawableIndex)
        {
            var lineIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var drawableIndexx = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var gilters = GetStickyEntities(engine.EntitiesEngine);
            // A linear scan returns the first entity that matches reel, line and drawable. Null
            // means the cell has no sticky entity for that drawable, so a lookup with another
            // drawable on the same cell also returns null.
            foreach (var entity in gilters.Array)
            {
                var entityReel = entity.Get<int>(reelIndex);
                var entityLine = entity.Get<int>(lineIndex);
                var didrawableIndex = entity.Get<int>(drawableIndexx);
                if (entityReel == reel && entityLine == line && didrawableIndex == drawableIndex)
                {
                    return entity;
                }
            }
            return null; 
        }

        public static Entity CreateStickyIconEntity(this ReelEngine engine, int reelIndex, int lineIndex, int drawbleId)
        {
            var entity = new Entity(engine.EntitiesEngine);
            entity.AddComponent(ComponentNames.Position,
                    new Vector2D((float) Math.Ceiling(((reelIndex*engine.ReelConfig.SymbolSize.X) + engine.ReelConfig.Offset.X)), lineIndex*engine.ReelConfig.SymbolSize.Y));
                entity.AddComponent(ComponentNames.DrawableIndex, drawbleId);
                entity.AddComponent(ComponentNames.ReelIndex, reelIndex);
                entity.AddComponent(ComponentNames.LineIndex, lineIndex);
                entity.AddComponent(ComponentNames.Visible, true);
                entity.AddComponent(StickyIconSystem.StickyIconMarker, true);
           
            // Every component, including the sticky marker, is added before Register is called.
            entity.Register();
            return entity;
        }

        public static void RemoveAllStickyIconEntities(this Engine engine)
        {
            var gilters = GetStickyEntities(engine);
            foreach (var entity in gilters.Array)
            {
                entity.Unregister();
            }
        }

        public static void ApplyStickyWilds(this ReelEngine engine)
        {
            var lineIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            var reelIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            var drawableIndexx = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            var gsicker = GetStickyEntities(engine.EntitiesEngine);
            foreach (var entity in gsicker.Array)
            {
                var entityReel = entity.Get<int>(reelIndex);
                var entityLine = entity.Get<int>(lineIndex);
                var didrawableIndex = entity.Get<int>(drawableIndexx);
                // Overwrites the drawable of the stopped entity at the same reel and line, so each
                // sticky icon replaces whatever landed in its cell.
                var entityiiInOutline = engine.GetStopedEntity(entityReel, entityLine);               
                entityiiInOutline.Set<int>(drawableIndexx, didrawableIndex);
            }
        }
    }
}
