/*
 * Supplies the hiding wild activator to the base component and, on start, gives the environment's
 * wild activator the reel engine its visibility changes need.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game47
{
    internal class LoveInVeniceWildActivatorComponent : RenderTargetWildActivatorComponent
    {
        protected override IReelAnimationActivator CreateWildActivator(SceneObject renderer, SceneObject[] wilds)
        {
            return new LoveInVeniceWildActivator(renderer, wilds);
        }

        protected override void OnStart()
        {
            GameEnvironment.WildActivator.Engine = GameEnvironment.ReelEngine;
        }
    }
}
