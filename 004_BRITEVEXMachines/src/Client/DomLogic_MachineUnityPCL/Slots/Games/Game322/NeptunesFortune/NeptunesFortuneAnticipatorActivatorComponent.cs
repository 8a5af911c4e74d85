/*
 * Builds this game's reel anticipation effect as one composite of two anticipator activators that
 * share a naming convention from the anticipation icons config. The first drives the foreground
 * anticipators container and also toggles the separate scatter_anticipators scene object. The
 * second drives the background container. Both containers are stored on the base component as
 * well.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game322
{
    internal class NeptunesFortuneAnticipatorActivatorComponent : AnticipatorActivatorComponent
    {
        protected override IReelAnimationActivator CreateAnticipatorActivator(SceneObject rootScene)
        {
            AnimationNameConvention animationNameConvention = new AnimationNameConvention(GameEnvironment.GameConfig.AnticipationConfig.AnticipationIcons);
            AnticipatorsContainer = rootScene.BFSearch<SceneObject>(new FastString("anticipators"));
            AnticipatorsBgContainer = rootScene.BFSearch<SceneObject>(new FastString("anticipators_bg"));
            SceneObject scatterAnticipators = rootScene.BFSearch<SceneObject>(new FastString("scatter_anticipators"));

            // The composite passes each Start and Stop to both entries, but only the first one
            // posts show and default events to the scatter anticipation object.
            IReelAnimationActivator[] activators =
            {
                new NeptunesFortuneAnticipatorActivator(new Components.Infra.ReelsEngine.AnticipatorActivator(AnticipatorsContainer, Params.SlotColumns, animationNameConvention), scatterAnticipators),
                new Components.Infra.ReelsEngine.AnticipatorActivator(AnticipatorsBgContainer, Params.SlotColumns, animationNameConvention)
            };

            return new CompositeReelAnimationActivator(activators);
        }
    }
}
