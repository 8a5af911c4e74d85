/*
 * Sets up braking for a slot whose reels have different heights. When a reel entity stops, it
 * drops the acceleration interpolation and records its position, maximum velocity and a vertical
 * offset as braking info. The offset centres a shorter reel within the full line count.
 * RhombusSlotReelEngine calls the same CalculateOffset to shift initial positions, so layout and
 * braking agree.
 */
using Evtero;
using Evtero.Entities;
using ReelsEngine;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Components;
using ReelsEngine.Systems;

namespace BRITEVEX.Machines.Slots.RhombusSlot
{
    class RhombusSlotBrakingSystem : BrakingSystem
    {
        private readonly InternalReelsConfig _internalReelsConfig;
        private readonly IGameConfig _gameConfig;
        private readonly IReelsConfig _reelsConfig;
        private Index _maxVelocityIndex;
        private Index _positionIndex;
        private Index _reelIndex;

        public RhombusSlotBrakingSystem(Engine engine, InternalReelsConfig internalReelsConfig, IGameConfig gameConfig, IReelsConfig reelsConfig)
            : base(engine)
        {
            _internalReelsConfig = internalReelsConfig;
            _gameConfig = gameConfig;
            _reelsConfig = reelsConfig;
            // Component indices are looked up once here and reused for every stopped entity.
            _maxVelocityIndex = engine.GetComponentIndex(ComponentNames.MaxVelocity);
            _positionIndex = engine.GetComponentIndex(ComponentNames.Position);
            _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
        }
 
        protected override void StopEntity(Entity entity)
        {
            // The acceleration interpolation is removed before the braking data is attached.
            entity.RemoveComponent(ComponentNames.AccelerationInterpolate);
            var position = entity.Get<Vector2D>(_positionIndex);
            // Braking starts from the maximum velocity component, not from a current velocity.
            var maxVelocity = entity.Get<Vector2D>(_maxVelocityIndex);
            var reel = entity.Get<int>(_reelIndex);
            var offset = CalculateOffset(reel);

            entity.AddComponent(ComponentNames.BrakingCalculationInfo, new BrakingCalculationInfo
            {
                Position = position, Velocity = maxVelocity, Offset = offset
            });
        }

        /// <summary>
        /// For example, SymbolSize.Y 100, LineCount 5 and ReelsHeight[reel] 4 give 100 * (1 / 2f) =
        /// 50; dividing by 2f keeps the half symbol. A reel as tall as LineCount gets 0.
        /// </summary>
        internal virtual Vector2D CalculateOffset(int reel)
        {
            //________________________(      Slot height               -        Reel height           ) / 2;
            float yoffset = _internalReelsConfig.SymbolSize.Y * ((_reelsConfig.LineCount - _gameConfig.StaticConfig.ReelsHeight[reel]) / 2f);
            // Only the vertical component is shifted.
            return new Vector2D(0, yoffset);
        }
    }
}
