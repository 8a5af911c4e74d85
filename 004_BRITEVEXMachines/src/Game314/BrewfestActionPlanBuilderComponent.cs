/*
 * On initialization, sets the game environment's action plan builder to a
 * BrewfestActionPlanBuilder. The builder is wired with the environment's reel engine, line and
 * activator objects, the configured wild and scatter icons, and the event aggregator passed to
 * this component.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ReelNetAPI;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    class BrewfestActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly MachinesEventAggregator _eventAggregator;

        public BrewfestActionPlanBuilderComponent(MachinesEventAggregator eventAggregator)
        {
            _eventAggregator = eventAggregator;
        }

        protected override void OnInitialize()
        {
            // BrewfestFreespinProgressAnimationComponent casts the environment's builder to
            // BrewfestActionPlanBuilder, so it depends on this assignment.
            GameEnvironment.ActionPlanBuilder = new BrewfestActionPlanBuilder(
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
                _eventAggregator);
        }
    }
}
