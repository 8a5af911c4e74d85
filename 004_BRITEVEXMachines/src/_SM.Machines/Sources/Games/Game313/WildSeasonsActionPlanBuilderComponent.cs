/*
 * Installs this game's action plan builder when the component initialises. The sunshine scene
 * object is built in the resource manager first, because the builder later fetches it by the same
 * name. The builder receives the reel engine, line objects and activators from the game
 * environment, along with the configured wild and scatter icons, the event aggregator, the root
 * scene, the sounds and the reel config's line count.
 */
using Evtero.Scene;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

// ReSharper disable once CheckNamespace
namespace BRITEVEX.Machines.Slots.Games.Game313
{
    internal class WildSeasonsActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly MachinesEventAggregator _aggregator;

        public WildSeasonsActionPlanBuilderComponent(MachinesEventAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        protected override void OnInitialize()
        {
            ResourceManager.Build<SceneObject>("sunshine.object");
            GameEnvironment.ActionPlanBuilder = new WildSeasonsActionPlanBuilder(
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
                _aggregator,
                GameEnvironment.RootScene,
                ResourceManager,
                GameEnvironment.Sounds,
                GameEnvironment.ReelEngine.ReelConfig.LineCount);
        }
    }
}
