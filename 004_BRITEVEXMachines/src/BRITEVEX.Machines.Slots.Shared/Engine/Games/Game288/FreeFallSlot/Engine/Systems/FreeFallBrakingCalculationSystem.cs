/*
 * Turns each entity that has braking info and a reel index into a finished braking plan. The
 * constructor integrates each reel's stop easing over a unit-length, unit-velocity interpolation,
 * which gives the distance that curve covers. Update measures the distance left to the entity's
 * target line and divides it by the braking speed. It then rescales that time by the integrated
 * curve, so the eased slowdown from the current velocity to zero covers exactly that distance. The
 * final position, enumeration index, braking interpolation and flags are attached. Removing the
 * braking info means each entity is processed once.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using static Evtero.Tweeners;
using ReelsEngine;
using ReelsEngine.Components;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Engine.Systems
{
    internal class FreeFallBrakingCalculationSystem : AbstractSystem
    {
        /// <summary>
        /// Precision argument given to the integration helper for the per-reel reference integrals
        /// computed in the constructor.
        /// </summary>
        private const float INTEGRATION_PRECISION = 0.0001f;

        private readonly Index _brakingInfoIndex;
        private readonly Index _reelIndex;
        private readonly Index _enumerationIndex;
        private readonly Index _lineIndex;
        private readonly Filter _brakingInfoFilter;
        private readonly IArrayHolder<Entity> _stoppable;
        private readonly InternalReelsConfig _config;
        private readonly IIconEnumerator _iconEnumerator;
        private readonly IntegrationHelper _integrationHelper;
        /// <summary>
        /// Per reel, the distance covered by the normalized stop curve. It is computed once and
        /// divides the constant-speed time in Update.
        /// </summary>
        private float[] _integratedDest;
        /// <summary>
        /// Per-reel scratch durations. They are rebuilt after any update that processed at least
        /// one entity.
        /// </summary>
        private float[] _integratedTime;

        public FreeFallBrakingCalculationSystem(Evtero.Entities.Engine engine, InternalReelsConfig config,
                                                IIconEnumerator iconEnumerator) : base(engine)
        {
            _config = config;
            _iconEnumerator = iconEnumerator;

            _integrationHelper = new IntegrationHelper();
            _integratedTime = new float[config.ReelCount];
            _integratedDest = new float[config.ReelCount];
            for (var i = 0; i < config.ReelCount; i++)
            {
                var vc =
                    new VelocityInterpolation().WithParameters(1, Vector2D.One, Vector2D.Zero,
                                                               Vector2D.LinearInterpolation)
                                               .WithTimeFunction(config.GetStopEasing(i));
                _integratedDest[i] = _integrationHelper.Integrate(vc, INTEGRATION_PRECISION);
            }

            _lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
            _brakingInfoIndex = engine.GetComponentIndex(ComponentNames.BrakingCalculationInfo);
            _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            _enumerationIndex = engine.GetComponentIndex(ComponentNames.EnumerationIndex);
            // The filter requires both braking info and a reel index, so an entity drops out of it
            // once its braking info is removed.
            _brakingInfoFilter = engine.GetFilterByIndex(_brakingInfoIndex, _reelIndex);
            _stoppable = engine.GetEntities(_brakingInfoFilter);
        }

        public override void Update(GameTime time)
        {
            var entities = _stoppable.Array;
            for (int i = 0; i < entities.Length; i++)
            {
                var positionIndex = base.Engine.GetComponentIndex(ComponentNames.Position);
                var position = entities[i].Get<Vector2D>(positionIndex);
                var reelIndex = entities[i].Get<int>(_reelIndex);
                var brakingInfoIndex = entities[i].Get<BrakingCalculationInfo>(_brakingInfoIndex);
                // Distance from the reel offset to where braking started. For example, Position.Y
                // 250 and Offset.Y 100 give 150.
                var offset = brakingInfoIndex.Position.Y - _config.Offset.Y;
                var invertedLine = Math.Floor(offset / _config.SymbolSize.Y);
                var symbolSize = _config.SymbolSize.Y;
                var targetLine = entities[i].Get<int>(_lineIndex);
                var visibleLine = targetLine;
                var neededOffset = (visibleLine * symbolSize) - offset;
                var neededVector = new Vector2D(0, neededOffset);
                // Time the travel would take at constant speed, for example 150 / 10 = 15. A zero
                // Velocity.Y gives an infinite or NaN time.
                var verticalTime = neededVector.Y / Math.Abs(brakingInfoIndex.Velocity.Y);
                // First estimate of the eased duration. Because the curve covers less than a
                // constant-speed run, this is longer; for example 15 / 0.5 = 30.
                _integratedTime[reelIndex] = verticalTime / _integratedDest[reelIndex];
                var vc = new VelocityInterpolation()
                     .WithParameters(1, Vector2D.One, Vector2D.Zero,
                                     Vector2D.LinearInterpolation)
                     .WithTimeFunction(_config.GetStopEasing(reelIndex));
                // Re-integrates the curve with a step of one over the estimated duration, so the
                // sampling matches the real braking length. The result then corrects the duration
                // below.
                var val = _integrationHelper.Integrate(vc, 1F / _integratedTime[reelIndex]);

                _integratedTime[reelIndex] = verticalTime / val;
                // Braking runs from the current vertical velocity down to zero over the corrected
                // duration, using this reel's stop easing.
                var vci = new VelocityInterpolation()
                     .WithParameters(_integratedTime[reelIndex], new Vector2D(0, brakingInfoIndex.Velocity.Y), Vector2D.Zero,
                                     Vector2D.LinearInterpolation)
                     .WithTimeFunction(_config.GetStopEasing(reelIndex));
                var visibleLineX = entities[i].Get<int>(_lineIndex);
                var enumerationCount = entities[i].Get<uint>(_enumerationIndex);
                // A negative line, such as the -1 set by HideEntity, leaves the icon enumerator
                // untouched.
                if (visibleLineX >= 0)
                {
                    // The enumeration index is moved ahead by one screen of lines. The same value
                    // is stored as FinalEnumerationIndex below.
                    _iconEnumerator.SetMappedWinIndex(reelIndex, visibleLineX, enumerationCount + (uint) _config.LineCount);
                }

                entities[i].AddComponent(ComponentNames.PositionInReel, visibleLineX);
                entities[i].AddComponent(ComponentNames.CalculationReadyFlag, true);
                // AfterAccelerationSystem treats any nonzero value here as relocated.
                entities[i].AddComponent(ComponentNames.RelocatedFlag, Math.Sign(brakingInfoIndex.Velocity.Y));
                entities[i].AddComponent(ComponentNames.BrakingInterpolate, vci);
                // X stays where braking began. Y is the target line times the symbol height.
                entities[i].AddComponent(ComponentNames.FinalPosition,
                                         new Vector2D(brakingInfoIndex.Position.X,
                                                      visibleLineX * symbolSize));
                entities[i].AddComponent(ComponentNames.FinalEnumerationIndex,
                                         enumerationCount + (uint) _config.LineCount);
                entities[i].RemoveComponent(ComponentNames.BrakingCalculationInfo);
            }

            // The scratch durations are reset only when this pass handled at least one entity.
            if (entities.Length > 0)
            {
                _integratedTime = new float[_config.ReelCount];
            }
        }
    }
}
