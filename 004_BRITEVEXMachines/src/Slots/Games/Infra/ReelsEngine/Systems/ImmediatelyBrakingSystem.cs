/*
 * An entity system that, on every update, adds an AfterBraking component set to true to each
 * entity that has both Velocity and BrakingInterpolate components. Matching entities are marked in
 * the same update in which they match, so reels in their braking phase are flagged as finished
 * braking.
 */
using Evtero;
using Evtero.Entities;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.Systems
{
    internal class ImmediatelyBrakingSystem : AbstractSystem
    {
        private readonly IArrayHolder<Entity> _interpolations;

        public ImmediatelyBrakingSystem(Engine engine)
            : base(engine)
        {
            var velocity = engine.GetComponentIndex(ComponentNames.Velocity);
            var braking = engine.GetComponentIndex(ComponentNames.BrakingInterpolate);
            var choose = engine.GetFilterByIndex(new Index[] { velocity, braking });
            // The entity holder is fetched once, and each Update reads its current Array.
            _interpolations = engine.GetEntities(choose);
        }

        public override void Update(GameTime time)
        {
            foreach (var b in _interpolations.Array)
            {
                // Runs every frame for each matching entity, whether or not the flag was already
                // added.
                b.AddComponent(ComponentNames.AfterBraking, true);
            }
        }
    }
}
