/*
 * Supplies RhombusSlotReelEngine in place of the default reel engine and builds it from
 * GameEnvironment objects.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.RhombusSlot
{
    class RhombusSlotReelEngineComponent : ReelEngineComponent
    {
        public RhombusSlotReelEngineComponent(Game game)
            : base(game)
        {
        }

        protected override ReelEngine CreateReelEngine(Game game)
        {
            // GameConfig is passed in addition to the base engine arguments because the braking
            // offset reads per-reel heights from it.
            return new RhombusSlotReelEngine(Game, GameEnvironment.IconRenderObject, GameEnvironment.AnimIconRenderObject,
                    GameEnvironment.IconModel, GameEnvironment.ReelConfig, GameEnvironment.IconEnumerator, GameEnvironment.GameConfig);
        }
    }
}
