/*
 * Each update scans the entities that carry the relocated flag and handles those whose flag is
 * nonzero. For each one it zeroes the velocity, puts the entity one symbol height above the reel
 * offset, removes its acceleration interpolation and raises EntityAccelerated. The constructor
 * looks up the component indices and the filtered entity holder once, and Update reads the
 * holder's Array on every call.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine.Systems
{
    internal class AfterAccelerationSystem : AbstractSystem
    {
        private readonly Index _relocatedFlagIndex;
        private readonly Index _positionIndex;
        private readonly Index _velocityIndex;
        private readonly IArrayHolder<Entity> _relocatable;
        private readonly Filter _relocatableFilter;

        private readonly InternalReelsConfig _config;

        public event Action<Entity> EntityAccelerated;

        public AfterAccelerationSystem(Evtero.Entities.Engine entitiesEngine, InternalReelsConfig config) : base(entitiesEngine)
        {
            _config = config;

            _relocatedFlagIndex = entitiesEngine.GetComponentIndex(ComponentNames.RelocatedFlag);
            _relocatableFilter = entitiesEngine.GetFilterByIndex(_relocatedFlagIndex);
            _positionIndex = entitiesEngine.GetComponentIndex(ComponentNames.Position);
            _velocityIndex = entitiesEngine.GetComponentIndex(ComponentNames.Velocity);

            _relocatable = entitiesEngine.GetEntities(_relocatableFilter);
        }

        public override void Update(GameTime time)
        {
            var entities = _relocatable.Array;
            for (int i = 0; i < entities.Length; i++)
            {
                var relocatedFlag = entities[i].Get<int>(_relocatedFlagIndex);
                // A zero flag skips the entity. FreeFallBrakingCalculationSystem stores Math.Sign
                // of the braking velocity here, so a zero braking velocity gives a flag that is
                // never handled.
                if (relocatedFlag != 0)
                {
                    entities[i].Set(_velocityIndex, new Vector2D(0, 0));
                    var p = entities[i].Get<Vector2D>(_positionIndex);
                    // Parks the entity one symbol above the top. For example, with Offset.Y 100
                    // and SymbolSize.Y 150, Y becomes -50.
                    p.Y = _config.Offset.Y - _config.SymbolSize.Y;
                    entities[i].Set(_positionIndex, p);

                    // The component is removed before the event is raised, so handlers see the
                    // entity without it.
                    entities[i].RemoveComponent(ComponentNames.AccelerationInterpolate);
                    EntityAccelerated?.Invoke(entities[i]);
                }
            }
        }
    }
}
