/*
 * Creates the reels' anticipator activator as a composite of two, so each anticipation call drives
 * both the foreground "anticipators" scene node and the background "anticipators_bg" node.
 */
namespace BRITEVEX.Machines.Slots.Games.Game309
{
    using Evtero.Scene;
    using ReelsEngine;
    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

    internal class LilGenieAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            // Both activators share one naming convention built from the anticipation icons; only
            // the foreground one is also given the scatter icons.
            AnimationNameConvention convention = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
            // Both containers are found by breadth-first search from the root scene and kept on
            // the component.
            this.AnticipatorsContainer = rootScene.BFSearch<SceneObject>("anticipators");
            this.AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>("anticipators_bg");
            return new CompositeReelAnimationActivator(new IReelAnimationActivator[]
            {
                new LilGenieAnticipatorActivator(this.AnticipatorsContainer, Params.SlotColumns, convention,Params.ScatterIcons),
                new BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine.AnticipatorActivator(this.AnticipatorsBgContainer, Params.SlotColumns,convention)
            });
        }
    }
}
