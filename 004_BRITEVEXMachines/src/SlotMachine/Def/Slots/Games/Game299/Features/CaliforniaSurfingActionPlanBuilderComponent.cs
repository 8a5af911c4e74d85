/*
 * Replaces the environment's action plan builder with CaliforniaSurfingActionPlanBuilder when the
 * component initializes. It passes on the reel engine, line model, line renderer and the three
 * activators from GameEnvironment, and the wild and scatter icons from Params. It also passes a
 * BaseWildEnumerator sized by Params.WildSize and the surfing spins feature component it received
 * in its constructor.
 */
#region using

using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Game299;

#endregion

namespace BRITEVEX.Machines.Slots.Games.Game299
{
    public class CaliforniaSurfingActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        private readonly CaliforniaSurfingSpinsFeatureComponent _californiaSurfingSpinsFeatureComponent;

        public CaliforniaSurfingActionPlanBuilderComponent(CaliforniaSurfingSpinsFeatureComponent californiaSurfingSpinsFeatureComponent)
        {
            _californiaSurfingSpinsFeatureComponent = californiaSurfingSpinsFeatureComponent;
        }

        protected override void OnInitialize()
        {
            // An empty string is passed as the animation name; the builder needs the feature
            // component so it can hold reel stops and hide surfing animations.
            GameEnvironment.ActionPlanBuilder = new CaliforniaSurfingActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, string.Empty, GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons,
                Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize), _californiaSurfingSpinsFeatureComponent);
        }
    }
}
