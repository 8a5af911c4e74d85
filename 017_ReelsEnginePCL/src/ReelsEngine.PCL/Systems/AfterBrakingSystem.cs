/*
 * Finishes braking for each entity flagged AfterBraking. It snaps the entity to its final
 * position, resolves its icon from the enumerator at the final enumeration index, and stores it in
 * the entity cache under its reel and position in the reel. It then strips the per-spin components
 * and reports each stopped entity, plus each reel once LineCount of its entities have stopped.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class AfterBrakingSystem : AbstractSystem, IEntityCacheProvider
    {
        private readonly Index _afterBrakingIndex;
        private readonly Index _finalPositionIndex;
        private readonly Index _reelIndex;
        private readonly Index _positionIndex;
        private readonly Index _positionInReelIndex;
        private readonly Index _finalEnumerationIndex;
        private readonly Index _enumerationIndex;
        private readonly Index _drawableIndex;
        private readonly IArrayHolder<Entity> _symbols;
        private readonly InternalReelsConfig _config;
        private readonly IIconEnumerator _enumerator;
        private readonly IEntityCache _entityCache;
        /// <summary>
        /// Per-reel count of stopped entities, reset whenever it reaches LineCount.
        /// </summary>
        private readonly int[] _stopedLineCounts;

        public event Action<int> ReelStoped;

        public event Action<Entity> EntityStoped;

        public AfterBrakingSystem(Engine engine, InternalReelsConfig config, IIconEnumerator enumerator, IEntityCache entityCache)
            : base(engine)
        {
            _config = config;
            _enumerator = enumerator;
            _entityCache = entityCache;
            _stopedLineCounts = new int[config.ReelCount];

            _afterBrakingIndex = engine.GetComponentIndex(ComponentNames.AfterBraking);
            _finalPositionIndex = engine.GetComponentIndex(ComponentNames.FinalPosition);
            _reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            _positionIndex = engine.GetComponentIndex(ComponentNames.Position);
            _positionInReelIndex = engine.GetComponentIndex(ComponentNames.PositionInReel);
            _finalEnumerationIndex = engine.GetComponentIndex(ComponentNames.FinalEnumerationIndex);
            _enumerationIndex = engine.GetComponentIndex(ComponentNames.EnumerationIndex);
            _drawableIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);

            Filter afterBrakingFilter = engine.GetFilterByIndex(_afterBrakingIndex, _finalPositionIndex, _reelIndex, _positionIndex);
            _symbols = engine.GetEntities(afterBrakingFilter);
        }

        public override void Update(GameTime time)
        {
            foreach (var entity in _symbols.Array)
            {
                // Dropping braking, velocity and the relocation flag stops the motion systems from
                // moving the entity again.
                entity.RemoveComponent(ComponentNames.BrakingInterpolate);
                entity.RemoveComponent(ComponentNames.Velocity);
                entity.RemoveComponent(ComponentNames.RelocatedFlag);

                // Snaps to the exact final position, so any rounding left by braking is not kept.
                entity.Set(_positionIndex, entity.Get<Vector2D>(_finalPositionIndex));
                var reelIndex = entity.Get<int>(_reelIndex);
                var positionInReel = entity.Get<int>(_positionInReelIndex);
                var enumerationIndex = entity.Get<uint>(_finalEnumerationIndex);
                // The icon is looked up at the final enumeration index, so win tapes and
                // corrections set in SymbolEnumerator apply here.
                var icon = _enumerator.GetNext(reelIndex, enumerationIndex);

                entity.Set(_enumerationIndex, enumerationIndex);
                entity.Set(_drawableIndex, icon);

                // PositionInReel is read above before it is removed below, and the same key is
                // kept in the Cached component.
                _entityCache[reelIndex, positionInReel] = entity;
                entity.AddComponent(ComponentNames.Cached, Tuple.Create(reelIndex, positionInReel));

                // Removing AfterBraking takes the entity out of this system's filter.
                entity.RemoveComponent(ComponentNames.FinalPosition);
                entity.RemoveComponent(ComponentNames.PositionInReel);
                entity.RemoveComponent(ComponentNames.AfterBraking);
                entity.RemoveComponent(ComponentNames.CalculationReadyFlag);
                entity.RemoveComponent(ComponentNames.FinalEnumerationIndex);

                if (EntityStoped != null)
                    EntityStoped(entity);

                // After LineCount entities stop on a reel, the counter resets and ReelStoped
                // fires; a reel with fewer entities never fires.
                if (++_stopedLineCounts[reelIndex] >= _config.LineCount)
                {
                    _stopedLineCounts[reelIndex] = 0;
                 
                    if (ReelStoped != null)
                        ReelStoped(reelIndex);
                }
            }
        }
    }
}
