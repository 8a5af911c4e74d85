/*
 * Puts entities into the free-fall pipeline. HideEntity stops an entity, flags it as relocated,
 * moves it one symbol height above the reel offset and sets its line to -1. MoveEntityTo stores
 * the target line and the maximum velocity, clears the current velocity and attaches braking info
 * built from the current position. FreeFallBrakingCalculationSystem picks that info up on its next
 * update to plan the stop. Both methods use component indices looked up once in the constructor.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine
{
    internal class EntityHelper
    {
        private readonly InternalReelsConfig _config;
        private readonly Index _lineIndex;
        private readonly Index _positionIndex;

        public EntityHelper(Evtero.Entities.Engine engine, InternalReelsConfig config)
        {
            _config = config;
            _lineIndex = engine.GetComponentIndex(ReelsEngine.Components.ComponentNames.LineIndex);
            _positionIndex = engine.GetComponentIndex(ReelsEngine.Components.ComponentNames.Position);
        }
        public void HideEntity(Entity entity)
        {
            entity.AddComponent(ComponentNames.Velocity, Vector2D.Zero);
            entity.AddComponent(ComponentNames.RelocatedFlag, 1);
            var p = entity.Get<Vector2D>(_positionIndex);
            p.Y = _config.Offset.Y - _config.SymbolSize.Y;
            entity.Set(_positionIndex, p);
            entity.Set(_lineIndex, -1);
        }

        public void MoveEntityTo(Entity entity, int toLine, Vector2D velocity)
        {
            var position = entity.Get<Vector2D>(_positionIndex);
            entity.AddComponent(ComponentNames.MaxVelocity, velocity);
            entity.AddComponent(ComponentNames.Velocity, Vector2D.Zero);
            entity.Set(_lineIndex, toLine);
            // Braking starts from the position held at call time, not from where the entity is
            // when the braking system runs.
            entity.AddComponent(ComponentNames.BrakingCalculationInfo,
                                new BrakingCalculationInfo() {Position = position, Velocity = velocity});
        }
    }
}
