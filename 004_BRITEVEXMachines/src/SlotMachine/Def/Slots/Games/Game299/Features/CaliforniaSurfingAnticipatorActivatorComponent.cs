/*
 * Builds the anticipation activator from two scene containers found in the root scene. Both halves
 * share one name convention built from the configured anticipation icons. The "anticipators"
 * container is driven by CaliforniaSurfingAnticipatorActivator, which remaps animation numbers,
 * and "anticipators_bg" by a plain AnticipatorActivator.
 */
#region using

using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game299;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game299
{
internal class CaliforniaSurfingAnticipatorActivatorComponent : AnticipatorActivatorComponent
{
    protected override IReelAnimationActivator CreateAnticipatorActivator(Evtero.Scene.SceneObject rootScene)
    {
        var animationNameConvention = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
        // BFSearch looks the containers up by name breadth-first; both are kept in the inherited
        // properties as well as being passed to the activators.
        AnticipatorsContainer = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators");
        AnticipatorsBgContainer = rootScene.BFSearch<Evtero.Scene.SceneObject>("anticipators_bg");
        return new CompositeReelAnimationActivator(
            new CaliforniaSurfingAnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, animationNameConvention, GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons),
            new AnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, animationNameConvention));
    }
}
}
