/*
 * Installs WildPixiesActionPlanBuilder as the game's action plan builder when the component
 * initializes. It passes the shared engine pieces, the game parameters, and a start-wild activator
 * built on the "glow_pixie" scene object.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game290 {
    internal class WildPixiesActionPlanBuilderComponent : ActionPlanBuilderComponent {
        protected override void OnInitialize() {
            var glowPixie = GameEnvironment.RootScene.FindById<Evtero.Scene.SceneObject>((FastString)"glow_pixie");

            GameEnvironment.ActionPlanBuilder = new WildPixiesActionPlanBuilder(
                GameEnvironment.ReelEngine, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, (FastString)"", GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons, Params.LongIcons,
                new ReelsEngine.BaseWildEnumerator(1),
                new WildPixiesStartWildActivator(glowPixie), Params);
        }
    }
}
