/*
 * When free spins end, copies the look of each sticky wild onto the stopped reel cell beneath it,
 * and then runs the base end-of-free-spins handling. Sticky entities are found through the sticky
 * marker filter in the reel engine's entity engine. Each entity's reel and line components locate
 * the stopped entity, and its drawable component is copied onto it.
 */
using Evtero.Entities;
using ReelsEngine.Components;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.StickyIcons;

namespace BRITEVEX.Machines.Slots.Games.Game311
{
    internal class GorillaGemsStickyWildComponent : StickyWildComponent
    {
        protected override void OnEndFreeSpins(SpinResponseEx spinResponseEx)
        {
            // This runs first, so the sticky entities are read before the base handler acts.
            ApplyStickyWilds(GameEnvironment.ReelEngine.EntitiesEngine);
            base.OnEndFreeSpins(spinResponseEx);
        }

        private void ApplyStickyWilds(Engine engine)
        {
            var lineIndex = engine.GetComponentIndex(ComponentNames.LineIndex);
            var reelIndex = engine.GetComponentIndex(ComponentNames.ReelIndex);
            var drawableIndex = engine.GetComponentIndex(ComponentNames.DrawableIndex);
            var stickyIndex = engine.GetComponentIndex(StickyIconSystem.StickyIconMarker);
            // Only entities that carry the sticky icon marker component are selected.
            var filter = engine.GetFilterByIndex(stickyIndex);
            var stickyEntities = engine.GetEntities(filter);

            foreach (var stickEntity in stickyEntities.Array)
            {
                int reelIdx = stickEntity.Get<int>(reelIndex);
                int lineIdx = stickEntity.Get<int>(lineIndex);
                int stickyDrawable = stickEntity.Get<int>(drawableIndex);

                var stopedEntity = GameEnvironment.ReelEngine.GetStopedEntity(reelIdx, lineIdx);
                // The stopped cell now holds the sticky wild's drawable value.
                stopedEntity.Set(drawableIndex, stickyDrawable);
            }
        }
    }
}
