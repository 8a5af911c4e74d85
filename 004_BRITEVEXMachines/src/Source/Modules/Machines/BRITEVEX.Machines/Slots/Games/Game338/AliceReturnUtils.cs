/*
 * Extension methods on ReelEngine for sticky icons and reel replacement.
 * CreateStickyIconEntityWithOffset builds and registers a sticky entity at a grid cell shifted
 * vertically by a fraction of a symbol. ApplyStickyWilds and ChangeEntireReels write icon ids into
 * the stopped entity at the same reel and line as each entity they visit. GetIndexes looks up the
 * component indexes both of these methods use.
 */
using System;
using System.Linq;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game338
{
    internal static class AliceReturnUtils
    {
        public static Entity CreateStickyIconEntityWithOffset(this ReelEngine engine, int reelIndex, int lineIndex,
            int drawbleId, float verticalOffset)
        {
            var entity = new Entity(engine.EntitiesEngine);

            entity.AddComponent(ComponentNames.Position,
                new Vector2D((float)Math.Ceiling(reelIndex * engine.ReelConfig.SymbolSize.X + engine.ReelConfig.Offset.X),
                            (lineIndex + verticalOffset) * engine.ReelConfig.SymbolSize.Y));
            entity.AddComponent(ComponentNames.DrawableIndex, drawbleId);
            entity.AddComponent(ComponentNames.ReelIndex, reelIndex);
            entity.AddComponent(ComponentNames.LineIndex, lineIndex);
            entity.AddComponent(ComponentNames.Visible, true);
            // The marker component from StickyIconSystem is added alongside the ordinary reel
            // components.
            entity.AddComponent(StickyIconSystem.StickyIconMarker, true);

            // Registration happens after every component is added, so the entity is registered
            // complete.
            entity.Register();

            return entity;
        }

        public static void ApplyStickyWilds(this ReelEngine engine, System.Collections.Generic.Dictionary<int, int> revertMap)
        {
            Index lineIndex, reelIndex, iconIndex;
            GetIndexes(engine, out lineIndex, out reelIndex, out iconIndex);
            var stickyEntities = engine.EntitiesEngine.GetStickyEntities();
            foreach (var entity in stickyEntities.Array)
            {
                // row holds the reel index and column the line index, and they are passed to
                // GetStopedEntity in that order.
                var row = entity.Get<int>(reelIndex);
                var column = entity.Get<int>(lineIndex);
                var icon = entity.Get<int>(iconIndex);
                var stopEntity = engine.GetStopedEntity(row, column);
                // The map is searched by value, and the matching key is written. With map {5:20},
                // a sticky icon 20 writes 5. First throws InvalidOperationException when no entry
                // has that value.
                stopEntity.Set(iconIndex, revertMap.First(i => i.Value == icon).Key);
            }
        }

        public static void ChangeEntireReels(this ReelEngine engine, int firstReelIndex, int iconId)
        {
            Index lineIndex, reelIndex, iconIndex;
            GetIndexes(engine, out lineIndex, out reelIndex, out iconIndex);
            var entities = engine.EntitiesEngine.GetAllEntities();
            foreach (var entity in entities.Array)
            {
                var row = entity.Get<int>(reelIndex);
                var column = entity.Get<int>(lineIndex);
                var stopEntity = engine.GetStopedEntity(row, column);
                // Only reels at or after firstReelIndex change, so firstReelIndex 3 on five reels
                // rewrites reels 3 and 4.
                if (row >= firstReelIndex)
                {
                    stopEntity.Set(iconIndex, iconId);
                }
            }
        }

        private static void GetIndexes(ReelEngine engine, out Index line, out Index reel, out Index draw)
        {
            // The indexes are looked up once per call and reused for every entity in the loop.
            line = engine.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
            reel = engine.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            draw = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }
    }
}
