/*
 * On the end of a bonus game, reassigns the drawable icon of every reel entity that has no
 * position in a reel. Each new icon comes from the game's icon enumerator, using the entity's reel
 * and enumeration index. The component indexes are resolved once in OnInitialize, so that has to
 * run before any event arrives.
 */
using Evtero.Entities;
using ReelsEngine.Components;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game321
{
    class AllStarsChristmasEndBonusGameComponent : SlotComponentBase
    {
        private Engine _engine;
        private Index _positionInReelIndex;
        private Index _enumerationIndex;
        private Index _reelIndex;
        private Index _drawableIndex;

        protected override void OnInitialize()
        {
            _engine = GameEnvironment.ReelEngine.EntitiesEngine;
            _positionInReelIndex = _engine.GetComponentIndex(ComponentNames.PositionInReel);
            _enumerationIndex = _engine.GetComponentIndex(ComponentNames.EnumerationIndex);
            _reelIndex = _engine.GetComponentIndex(ComponentNames.ReelIndex);
            _drawableIndex = _engine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Only BonusGameEndedEvent triggers the refresh, and every event is still passed on to
            // the base handler.
            if (e is BonusGameEndedEvent)
            {
                UpdateDrawableIconsId();
            }

            return base.HandleEvent(e);
        }

        private void UpdateDrawableIconsId()
        {
            // A null entity array means there is nothing to refresh.
            var entities = _engine.GetAllEntities().Array;

            if (entities == null)
            {
                return;
            }
            
            for (var i = 0; i < entities.Length; i++)
            {
                // Entities whose PositionInReel is null are the ones refreshed; entities with a
                // position keep their drawable ID.
                if (entities[i].Get<int?>(_positionInReelIndex) == null)
                {
                    var enumerationId = entities[i].Get<uint>(_enumerationIndex);
                    var iconId = GameEnvironment.IconEnumerator.GetNext(entities[i].Get<int>(_reelIndex), enumerationId);
                    entities[i].Set(_drawableIndex, iconId);
                }
            }
        }
    }
}
