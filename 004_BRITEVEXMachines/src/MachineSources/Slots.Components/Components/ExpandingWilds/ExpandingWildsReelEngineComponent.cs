/*
 * Overrides the reel engine factory so the environment receives an ExpandingWildsReelEngine built
 * from the same environment objects as the base component.
 */
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsReelEngineComponent : ReelEngineComponent
    {
        public ExpandingWildsReelEngineComponent(Game game)
            : base(game)
        {
        }


        protected override ReelEngine CreateReelEngine(Game game)
        {
            return new ExpandingWildsReelEngine(game, GameEnvironment.IconRenderObject, GameEnvironment.AnimIconRenderObject, GameEnvironment.IconModel,
                GameEnvironment.ReelConfig, GameEnvironment.IconEnumerator);
        }
    }
}
