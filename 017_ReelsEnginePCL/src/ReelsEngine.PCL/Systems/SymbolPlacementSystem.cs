/*
 * Gives a new drawable id to each entity that wrapped this frame. It shifts the entity's
 * enumeration index by LineCount in the wrap direction and asks the icon enumerator for the
 * drawable at that reel and index. Entities with a RelocatedFlag of 0 are left unchanged.
 * SetDrawableId lets outside code set the drawable directly for the entity on a given reel with a
 * given enumeration index.
 */
using System;
using Evtero;
using Evtero.Entities;
using Index = Evtero.Entities.Index;
using ReelsEngine.Components;

namespace ReelsEngine.Systems
{
    public class SymbolPlacementSystem : AbstractSystem
    {
        private readonly Index _relocatedFlagIndex;
        private readonly Index _groupIdIndex;
        private readonly Index _drawableIdIndex;
        private readonly Index _enumerationIndex;

        private readonly IArrayHolder<Entity> _relocatedHolder;

        private readonly IIconEnumerator _iconEnumerator;
        private readonly InternalReelsConfig _config;

        public SymbolPlacementSystem(Engine engine, IIconEnumerator iconEnumerator, InternalReelsConfig config)
            : base(engine)
        {
            _iconEnumerator = iconEnumerator;
            _config = config;

            _relocatedFlagIndex = engine.GetComponentIndex(ComponentNames.RelocatedFlag);
            _groupIdIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            _drawableIdIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);
            _enumerationIndex = engine.GetComponentIndex(ComponentNames.EnumerationIndex);

            var relocatedFilter = engine.GetFilterByIndex(_groupIdIndex, _enumerationIndex, _relocatedFlagIndex,
                                                          _drawableIdIndex);

            _relocatedHolder = engine.GetEntities(relocatedFilter);
        }

        /// <summary>
        /// Changes only the first match in holder order; it does nothing when no entity matches.
        /// </summary>
        public void SetDrawableId(int drawableId, int groupId, uint enumerationId)
        {
            var array = _relocatedHolder.Array;
            foreach (var entity in array)
            {
                if (groupId == entity.Get<int>(_groupIdIndex) && enumerationId == entity.Get<uint>(_enumerationIndex))
                {
                    entity.Set(_drawableIdIndex, drawableId);
                    return;
                }
            }
        }

        public override void Update(GameTime time)
        {
            var array = _relocatedHolder.Array;

            foreach (var entity in array)
            {
                var portalValue = entity.Get<int>(_relocatedFlagIndex);
                if (portalValue != 0)
                {
                    var enumerateFrom = entity.Get<uint>(_enumerationIndex);

                    if (portalValue > 0)
                    {
                        // With LineCount 3 and enumeration 10, a forward wrap gives 13 and a
                        // backward wrap gives 7. As uint arithmetic, 1 - 3 wraps to 4294967294.
                        enumerateFrom += (uint)_config.LineCount;
                    }
                    else if (portalValue < 0)
                    {
                        enumerateFrom -= (uint)_config.LineCount;
                    }

                    var reel = entity.Get<int>(_groupIdIndex);

                    // The index is shifted before the lookup, so GetNext receives the position the
                    // entity has just moved into.
                    var nextValue = _iconEnumerator.GetNext(reel, enumerateFrom);

                    // Both values are written only on a wrap, so the enumeration and the drawable
                    // id stay in step with each other.
                    entity.Set(_enumerationIndex, enumerateFrom);
                    entity.Set(_drawableIdIndex, nextValue);
                }
            }

        }
    }
}
