/*
 * Builds the activator from the configured anticipation icon list. The activator is created
 * without an engine, so OnStart assigns the game's reel engine to
 * GameEnvironment.AnticipatorActivator.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Components
{
    class SeparateAnticipationIconActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            return new SeparateAnticipationIconActivator(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
        }

        protected override void OnStart()
        {
            GameEnvironment.AnticipatorActivator.Engine = GameEnvironment.ReelEngine;
        }
    }
}
