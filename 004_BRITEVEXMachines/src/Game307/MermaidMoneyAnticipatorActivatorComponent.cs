/*
 * Sets up this game's reel anticipators as MultipleAnticipatorActivator, so overlapping
 * anticipations on one reel stack and unwind. The container anticipators_bg is stored in the base
 * property. The activator gets one child per slot column and state names built from the configured
 * anticipation icons. If the container is not found, the activator is built with null and does
 * nothing.
 */
namespace BRITEVEX.Machines.Slots.Games.Game307
{
    using Evtero;
    using Evtero.Scene;
    using ReelsEngine;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

    internal class MermaidMoneyAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>(FastString.Make("anticipators_bg"));
            return new MultipleAnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons));
        }
    }
}
