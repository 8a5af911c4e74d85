/*
 * Turns a BrakingCalculationInfo request into a braking plan for a reel entity. For each entity
 * that has that info and a reel index, it measures how far the reel must travel to stop on a
 * symbol boundary one slot plus one symbol ahead. It converts that distance into a duration at the
 * current speed. It then scales a per-reel time factor against the area under the reel's
 * stop-easing curve. The result is attached as a BrakingInterpolate velocity curve, a snapped
 * final position and the next enumeration index, and the request is removed. BrakingSystem then
 * steps that curve each frame.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class BrakingCalculationSystem : AbstractSystem
    {
        private Index brakingInfoIndex;
        private Index reelIndex;
        private Index enumerationIndex;
        private Filter brakingInfoFilter;
        private IArrayHolder<Entity> stoppable;

        private InternalReelsConfig config;
        private IIconEnumerator iconEnumerator;
        private IntegrationHelper integrationHelper;

        /// <summary>
        /// Per reel, integratedDest is the area under the stop-easing curve with duration 1 and
        /// start velocity 1, sampled at step 0.0001. integratedTime is the reel's time factor,
        /// where 0 means it has not been computed yet this frame.
        /// </summary>
        private float[] integratedDest;
        private float[] integratedTime;

        public BrakingCalculationSystem(Engine engine, InternalReelsConfig config, IIconEnumerator iconEnumerator)
            : base(engine)
        {
            this.config = config;
            this.iconEnumerator = iconEnumerator;

            integrationHelper = new IntegrationHelper();
            integratedTime = new float[config.ReelCount];
            integratedDest = new float[config.ReelCount];

            // Precomputes each reel's curve area once, because it depends only on that reel's
            // easing.
            for (int i= 0; i < config.ReelCount; i++)
            {
                var moveFunction = new VelocityInterpolation()
                                                          .WithParameters(1, Vector2D.One, Vector2D.Zero, 
                                                                Vector2D.LinearInterpolation)
                                                                    .WithTimeFunction(config.GetStopEasing(i));
                integratedDest[i] = integrationHelper.Integrate(moveFunction, 0.0001f);
            }

            brakingInfoIndex = engine.GetComponentIndex(ComponentNames.BrakingCalculationInfo);
            reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            enumerationIndex = engine.GetComponentIndex(ComponentNames.EnumerationIndex);

            brakingInfoFilter = engine.GetFilterByIndex(brakingInfoIndex, reelIndex);
            stoppable = engine.GetEntities(brakingInfoFilter);
        }

        public override void Update(GameTime time)
        {
            var array = stoppable.Array;
            foreach (var entity in array)
            {
                var reelValue = entity.Get<int>(reelIndex);
                var brakingInfo = entity.Get<BrakingCalculationInfo>(brakingInfoIndex);

                // Only the first entity of a reel in a frame computes the factor; the others reuse
                // it, so every symbol on that reel brakes over the same time.
                if (integratedTime[reelValue] == 0)
                {
                    var mod = brakingInfo.Position.Y;
                    // crop is the position inside the current symbol plus Offset.Y. Floor keeps it
                    // non-negative for negative positions: with symbol height 100, 250 gives 50
                    // and -30 gives 70.
                    var crop = mod - (float)Math.Floor(mod/config.SymbolSize.Y) * config.SymbolSize.Y + brakingInfo.Offset.Y;
                    // With slot height 300, symbol height 100, crop 50 and downward velocity, the
                    // distance is 300 + 100 - 50 = 350; with upward velocity it is 450.
                    var toMove = new Vector2D(0, config.SlotSize.Y + config.SymbolSize.Y - Math.Sign(brakingInfo.Velocity.Y) * crop);
                    // At a speed of 10 per step, 350 units give a duration of 35.
                    var duration = toMove.Y / Math.Abs(brakingInfo.Velocity.Y);

                    // The first estimate sets the integration step; the curve is integrated again
                    // at that step and the time recomputed from the new area, so time × area ×
                    // speed comes back to toMove.
                    integratedTime[reelValue] = duration / integratedDest[reelValue];

                    var moveFunction = new VelocityInterpolation()
                                                                  .WithParameters(1, Vector2D.One, Vector2D.Zero,
                                                                        Vector2D.LinearInterpolation)
                                                                            .WithTimeFunction(config.GetStopEasing(reelValue));
                    var integratedDist = integrationHelper.Integrate(moveFunction, 1 / integratedTime[reelValue]);
                    integratedTime[reelValue] = duration / integratedDist;
                }

                var movingFunction = new VelocityInterpolation()
                                                          .WithParameters(integratedTime[reelValue], new Vector2D(0, brakingInfo.Velocity.Y), Vector2D.Zero,
                                                                Vector2D.LinearInterpolation)
                                                                    .WithTimeFunction(config.GetStopEasing(reelValue));

                // position is the symbol-slot index by floor division, for example 250 / 100 gives
                // 2. Negative indices still become PositionInReel and FinalPosition but skip the
                // win-index mapping.
                var position = (int)Math.Floor(brakingInfo.Position.Y / config.SymbolSize.Y);

                var enumeration = entity.Get<uint>(enumerationIndex);
                if (position >= 0)
                {
                    iconEnumerator.SetMappedWinIndex(reelValue, position,
                                                     enumeration + (uint) (config.LineCount*Math.Sign(brakingInfo.Velocity.Y)));
                }
                entity.AddComponent(ComponentNames.PositionInReel, position);

                entity.AddComponent(ComponentNames.CalculationReadyFlag, true);
                entity.AddComponent(ComponentNames.BrakingInterpolate, movingFunction);
                // The final Y snaps to the slot boundary minus the offset: slot 2 with symbol
                // height 100 and offset 0 gives 200.
                entity.AddComponent(ComponentNames.FinalPosition, new Vector2D(brakingInfo.Position.X, 
                                                                               position*config.SymbolSize.Y - brakingInfo.Offset.Y));
                // The enumeration shifts by LineCount in the direction of travel. With LineCount 3
                // and enumeration 10, downward gives 13; upward gives 7, because the uint cast of
                // -3 wraps and addition wraps back.
                entity.AddComponent(ComponentNames.FinalEnumerationIndex, enumeration + (uint)(config.LineCount * Math.Sign(brakingInfo.Velocity.Y)));
                // Removing the request takes the entity out of this system's filter, so each
                // request is handled once.
                entity.RemoveComponent(ComponentNames.BrakingCalculationInfo);
            }

            // Resets every reel's factor after a frame that handled any request, so the next stop
            // recomputes it.
            if (array.Length > 0)
            {
                integratedTime = new float[config.ReelCount];
            }
        }
    }
}
