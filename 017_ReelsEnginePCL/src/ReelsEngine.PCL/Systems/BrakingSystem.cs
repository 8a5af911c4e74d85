/*
 * Switches entities from accelerating to braking and drives their velocity while they brake.
 * StopReel and StopEntity pick matching movables, drop their AccelerationInterpolate and attach a
 * BrakingCalculationInfo request holding the current position and the max velocity.
 * BrakingCalculationSystem turns that request into the BrakingInterpolate curve. Update steps that
 * curve once per frame and writes its value as the velocity. It raises DirectionChange on a sign
 * flip and marks finished entities with AfterBraking.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class BrakingSystem : AbstractSystem
    {
        private Index velocityIndex;
        private Index positionIndex;
        private Index reelIndex;
        private Index lineIndex;
        private Index interpolateActionIndex;
        private Index maxVelocityIndex;

        private Filter interpolationFilter;
        private Filter movedFilter;

        private IArrayHolder<Entity> interpolations;
        private IArrayHolder<Entity> movables;

        /// <summary>
        /// The empty delegate lets Update invoke it with no null check; the argument is the reel
        /// index.
        /// </summary>
        public event Action<int> DirectionChange = delegate { };

        public BrakingSystem(Engine engine)
            : base(engine)
        {
            velocityIndex = engine.GetComponentIndex(ComponentNames.Velocity);
            positionIndex = engine.GetComponentIndex(ComponentNames.Position);
            reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
            maxVelocityIndex = engine.GetComponentIndex(ComponentNames.MaxVelocity);

            interpolateActionIndex = engine.GetComponentIndex(ComponentNames.BrakingInterpolate);

            interpolationFilter = engine.GetFilterByIndex(velocityIndex, interpolateActionIndex);
            interpolations = engine.GetEntities(interpolationFilter);

            movedFilter = engine.GetFilterByIndex(velocityIndex, positionIndex, reelIndex);
            movables = engine.GetEntities(movedFilter);
        }
        /// <summary>
        /// Braking starts from MaxVelocity rather than the current Velocity; Offset stays at its
        /// default.
        /// </summary>
        protected virtual void StopEntity(Entity entity)
        {
            entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
            var position = entity.Get<Vector2D>(positionIndex);

            var maxVelocity = entity.Get<Vector2D>(maxVelocityIndex);

            entity.AddComponent(ComponentNames.BrakingCalculationInfo, new BrakingCalculationInfo
            {
                Position = position,
                Velocity = maxVelocity,
            });
        }
        /// <summary>
        /// Sends a stop request for every movable entity on the reel.
        /// </summary>
        public void StopReel(int reel)
        {
            var array = movables.Array;
            for (var outerIndex = 0; outerIndex < array.Length; outerIndex++)
            {
                if (array[outerIndex].Get<int>(reelIndex) == reel)
                {
                    StopEntity(array[outerIndex]);
                }
            }
        }
        /// <summary>
        /// Requires both the reel and the line to match; there is no break, so every matching
        /// entity is stopped.
        /// </summary>
        public void StopEntity(int reel, int line)
        {
            var array = this.movables.Array;
            for (var outerIndex = 0; outerIndex < array.Length; outerIndex++)
            {
                if (array[outerIndex].Get<int>(reelIndex) == reel && array[outerIndex].Get<int>(lineIndex) == line)
                {
                    StopEntity(array[outerIndex]);
                }
            }
        }
        public override void Update(GameTime time)
        {
            var array = interpolations.Array;
            for (int i = 0; i < array.Length; i++)
            {
                VelocityInterpolation action = array[i].Get<VelocityInterpolation>(interpolateActionIndex);

                if (!action.IsDone)
                {
                    var before = action.Value;
                    // The step is a fixed 1 per frame, independent of elapsed time, which is the
                    // unit that BrakingCalculationSystem's time factor is built around.
                    action.Step(1);

                    array[i].Set(velocityIndex, action.Value);

                    // The product is negative only when the signs are strictly opposite, for
                    // example 2 then -1. Reaching exactly 0 does not fire the event.
                    if (before.Y * action.Value.Y < 0)
                    {
                        DirectionChange(array[i].Get<int>(reelIndex));
                    }
                }
                else
                {
                    // Added again on every frame while the finished interpolation stays on the
                    // entity.
                    array[i].AddComponent(ComponentNames.AfterBraking, true);
                }
            }
        }
    }
}
