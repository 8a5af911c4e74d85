/*
 * Replaces the game environment's action plan builder during initialization with the SpookySchool
 * builder. It passes the environment's engine, line model, renderer and activators, the configured
 * wild and scatter icons, and an empty animation name. It also hands over the minigame component
 * received in the constructor, so the scatter presentation can start the minigame when it ends.
 */
using BRITEVEX.Machines.Slots.Components;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game35
{
    internal class SpookySchoolActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly SpookySchoolScatterMinigameComponent _minigameComponent;

        public SpookySchoolActionPlanBuilderComponent(
            SpookySchoolScatterMinigameComponent minigameComponent)
        {
            _minigameComponent = minigameComponent;
        }

        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new SpookySchoolActionPlanBuilder(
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
                _minigameComponent);
        }
    }
}
