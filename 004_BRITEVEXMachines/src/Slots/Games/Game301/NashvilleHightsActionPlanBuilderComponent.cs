/*
 * At initialization, wraps the scene object with id big_video in a BigVideoActivator and installs
 * a big-video action plan builder that uses it.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using Evtero.Scene;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game301
{
    class NashvilleHightsActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            SceneObject big_video = GameEnvironment.RootScene.FindById<SceneObject>("big_video");
            var bigVideoActivator = new BigVideoActivator(big_video);
            // The arguments follow the BigVideoActionPlanBuilder constructor's order: the
            // environment objects, the game's wild and scatter icons, and a BaseWildEnumerator
            // built with 1, then the activator, the slot parameters and the icon model.
            GameEnvironment.ActionPlanBuilder = new NashvilleNightsBigVideoActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(1),
                bigVideoActivator,
                Params,
                GameEnvironment.IconModel);
        }
    }
}
