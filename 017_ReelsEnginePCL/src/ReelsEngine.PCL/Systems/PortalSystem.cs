/*
 * Wraps moving entities around the slot window so the reel strip loops, moving each one by one
 * slot plus one symbol. Each frame it records the wrap direction in RelocatedFlag: 1 when moving
 * forward, -1 when moving back and 0 when there is no wrap. SymbolPlacementSystem reads that flag
 * to choose the next symbol.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class PortalSystem : AbstractSystem
    {
        private Index relocatedFlagIndex;
        private Index positionIndex;
        private Index velocityIndex;

        private Filter movableFilter;
        private IArrayHolder<Entity> movable;

        private InternalReelsConfig config;

        public PortalSystem(Engine entitiesEngine, InternalReelsConfig config)
            : base(entitiesEngine)
        {
            this.config = config;
            relocatedFlagIndex = entitiesEngine.GetComponentIndex(ComponentNames.RelocatedFlag);
            positionIndex = entitiesEngine.GetComponentIndex(ComponentNames.Position);
            velocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.Velocity);

            movableFilter = entitiesEngine.GetFilterByIndex(positionIndex, velocityIndex);
            movable = entitiesEngine.GetEntities(movableFilter);
        }

        public override void Update(GameTime time)
        {
            var array = movable.Array;
            for (int i = 0; i < array.Length; i++)
            {
                var velocity = array[i].Get<Vector2D>(velocityIndex);
                var position = array[i].Get<Vector2D>(positionIndex);
                // Reset to 0 on every frame. If both axes wrap in one frame, the Y result
                // overwrites the X result.
                int value = 0;
                // A wrap needs both the direction of travel and the crossed edge, so an entity
                // outside the window but moving back toward it is left alone.
                if (velocity.X > 0 && position.X > config.SlotSize.X)
                {
                    position.X -= (config.SlotSize.X + config.SymbolSize.X);
                    value = 1;
                }
                else if (velocity.X < 0 && position.X < -config.SymbolSize.X)
                {
                    position.X += (config.SlotSize.X + config.SymbolSize.X);
                    value = -1;
                }
                // With slot height 300, symbol height 100 and offset 0, a downward-moving 305
                // becomes -95, and an upward-moving -105 becomes 295.
                if (velocity.Y > 0 && position.Y > config.SlotSize.Y + config.Offset.Y)
                {
                    position.Y -= (config.SlotSize.Y + config.SymbolSize.Y);
                    value = 1;
                }
                else if (velocity.Y < 0 && position.Y < -config.SymbolSize.Y + config.Offset.Y)
                {
                    position.Y += (config.SlotSize.Y + config.SymbolSize.Y);
                    value = -1;
                }

                // The flag is written on every frame, so a nonzero value lasts for only the frame
                // in which the wrap happened.
                array[i].Set<int>(relocatedFlagIndex, value);
                array[i].Set<Vector2D>(positionIndex, position);
            }
        }
    }
}
