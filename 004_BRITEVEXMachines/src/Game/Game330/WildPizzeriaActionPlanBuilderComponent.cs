/*
 * Replaces the environment's action plan builder with the Wild Pizzeria one during initialization.
 * From the environment, the builder gets the engine, the line model and renderer, the anticipator,
 * wild and feature activators, and the configured wild and scatter icons. It also gets the wild
 * animation and wild info components injected into this component, so the builder and the rest of
 * the game share those same instances.
 */
using ReelsEngine;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using XLog;

namespace BRITEVEX.Machines.Slots.Games.Game330
{
    internal class WildPizzeriaActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly WildPizzeriaWildAnimationBuilderComponent _wildAnimationBuilderComponent;
        private readonly WildPizzeriaWildIconInfoComponent _wildIconInfoComponent;

        /// <summary>
        /// Both components are only stored here and handed to the builder in OnInitialize.
        /// </summary>
        public WildPizzeriaActionPlanBuilderComponent(WildPizzeriaWildAnimationBuilderComponent wildAnimationBuilderComponent, WildPizzeriaWildIconInfoComponent wildIconInfoComponent)
        {
            _wildAnimationBuilderComponent = wildAnimationBuilderComponent;
            _wildIconInfoComponent = wildIconInfoComponent;
        }

        protected override void OnInitialize()
        {
            // After this assignment, later plan requests go through WildPizzeriaActionPlanBuilder,
            // which takes the first entry of Params.WildIcons as its general wild id.
            GameEnvironment.ActionPlanBuilder = new WildPizzeriaActionPlanBuilder(
                                                                    GameEnvironment.ReelEngine,
                                                                    GameEnvironment.LineModel,
                                                                    GameEnvironment.LineRenderObject,
                                                                    string.Empty,
                                                                    GameEnvironment.AnticipatorActivator,
                                                                    GameEnvironment.WildActivator,
                                                                    GameEnvironment.FeatureActivator,
                                                                    Params.WildIcons,
                                                                    Params.ScatterIcons, new ReelsEngine.BaseWildEnumerator(1),
                                                                    _wildAnimationBuilderComponent,
                                                                    _wildIconInfoComponent);
        }
    }
}
