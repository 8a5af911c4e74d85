/*
 * Ramps reel entities' velocity up over a number of update steps and reports when single entities,
 * and whole reels, finish. StartReel and StartEntity restart stopped entities from zero velocity
 * with the reel's configured start easing, and AccelerateReel changes the velocity of entities
 * that are already moving. Update advances each entity that has an acceleration interpolation,
 * removes it when done, and counts finished entities per reel.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class AcceleratingSystem : AbstractSystem
    {
        private Index velocityIndex;
        private Index velocityInterpolationIndex;
        private Index reelIndex;
        private Index lineIndex;

        /// <summary>
        /// Accelerating entities need velocity, an interpolation and a reel; start targets any
        /// entity with a reel; AccelerateReel targets entities with a reel and a velocity.
        /// </summary>
        private Filter acceleratableFilter;
        private Filter stopedFilter;
        private Filter movedFilter;


        private IArrayHolder<Entity> acceleratables;
        private IArrayHolder<Entity> stopables;
        private IArrayHolder<Entity> movables;
        
        private InternalReelsConfig config;

        /// <summary>
        /// Per-reel count of finished entities, reset whenever it reaches LineCount.
        /// </summary>
        private int[] acceleratedLineCount;

        public event Action<int> ReelAccelerated;
        public event Action<Entity> EntityAccelerated;

        public AcceleratingSystem(Engine engine, InternalReelsConfig config)
            : base(engine)
        {
            this.config = config;
            acceleratedLineCount = new int[config.ReelCount];

            velocityIndex = engine.GetComponentIndex(ComponentNames.Velocity);
            velocityInterpolationIndex = engine.GetComponentIndex(ComponentNames.AccelerationInterpolate);
            lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
            reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);

            acceleratableFilter = engine.GetFilterByIndex(velocityIndex, velocityInterpolationIndex, reelIndex);
            acceleratables = engine.GetEntities(acceleratableFilter);

            stopedFilter = engine.GetFilterByIndex(reelIndex);
            stopables = engine.GetEntities(stopedFilter);

            movedFilter = engine.GetFilterByIndex(reelIndex, velocityIndex);
            movables = engine.GetEntities(movedFilter);
        }


        /// <summary>
        /// Removing any braking interpolation first stops a braking entity and this acceleration
        /// from both setting its velocity.
        /// </summary>
        private void StartEntity(Entity entity, Vector2D velocity, float time, Func<float, float, float, float> easing)
        {
            entity.RemoveComponent(ComponentNames.BrakingInterpolate);

            var accelerationInterpolation = new VelocityInterpolation()
                .WithParameters(time, Vector2D.Zero, velocity, Vector2D.LinearInterpolation)
                .WithTimeFunction(easing);

            // Velocity starts at zero and MaxVelocity stores the target; RelocatedFlag is reset to
            // 0.
            entity.AddComponent(ComponentNames.Velocity, Vector2D.Zero);
            entity.AddComponent(ComponentNames.MaxVelocity, velocity);
            entity.AddComponent(ComponentNames.RelocatedFlag, 0);
            entity.AddComponent(ComponentNames.AccelerationInterpolate, accelerationInterpolation);
        }

        /// <summary>
        /// Starts every entity on the reel, whether or not it is already moving.
        /// </summary>
        public void StartReel(int reel, Vector2D velocity, float time)
        {
            var array = stopables.Array;
            for (var i = 0; i < array.Length; i++)
            {
                if (array[i].Get<int>(reelIndex) != reel)
                    continue;

                StartEntity(array[i], velocity, time, config.GetStartEasing(reel));
            }
        }

        /// <summary>
        /// Starts only the entities on the given reel and line.
        /// </summary>
        public void StartEntity(int reel, int line, Vector2D velocity, float time)
        {
            var array = stopables.Array;
            for (var i = 0; i < array.Length; i++)
            {
                if (array[i].Get<int>(reelIndex) != reel || array[i].Get<int>(lineIndex) != line)
                    continue;

                StartEntity(array[i], velocity, time, config.GetStartEasing(reel));
            }
        }

        /// <summary>
        /// Ramps from each entity's current velocity to the new one with a linear time function,
        /// dx*t + s, instead of the reel's easing.
        /// </summary>
        public void AccelerateReel(int reel, Vector2D velocity, float time)
        {
            var array = movables.Array;
            for (var i = 0; i < array.Length; i++)
            {
                if (array[i].Get<int>(reelIndex) != reel)
                    continue;

                var initialVelocity = array[i].Get<Vector2D>(velocityIndex);
                var accelerationInterpolation = new VelocityInterpolation()
                    .WithParameters(time, initialVelocity, velocity, Vector2D.LinearInterpolation)
                    .WithTimeFunction((t, s, dx) => dx*t + s);

                array[i].AddComponent(ComponentNames.AccelerationInterpolate, accelerationInterpolation);
            }
        }

        /// <summary>
        /// Advances one step per call whatever the elapsed GameTime, so ramp length is counted in
        /// frames.
        /// </summary>
        public override void Update(GameTime time)
        {
            Entity[] array = acceleratables.Array;
            for (var i = 0; i < array.Length; i++)
            {
                var interpolated = array[i].Get<VelocityInterpolation>(velocityInterpolationIndex);
                // The current Value is written before Step, so each frame applies the value
                // computed on the previous step.
                if (!interpolated.IsDone)
                {
                    array[i].Set(velocityIndex, interpolated.Value);
					interpolated.Step(1);
                }
                else
                {
                    array[i].RemoveComponent(ComponentNames.AccelerationInterpolate);
                    if (EntityAccelerated != null)
                        EntityAccelerated(array[i]);
                    var reelIndex = array[i].Get<int>(this.reelIndex);
                    // After LineCount entities on a reel finish, the counter resets and
                    // ReelAccelerated fires; with LineCount 3, the third finished entity fires the
                    // event.
                    if (++acceleratedLineCount[reelIndex] >= config.LineCount)
                    {
                        acceleratedLineCount[reelIndex] = 0;
                        if (ReelAccelerated != null)
                            ReelAccelerated(reelIndex);
                    }
                }
            }
        }
    }
}
