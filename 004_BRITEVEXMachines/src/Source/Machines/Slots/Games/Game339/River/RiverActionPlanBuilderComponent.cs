/*
 * Puts a River-specific action plan builder into the game environment. The constructor only stores
 * the six components it is given. OnInitialize then builds a RiverActionPlanBuilder from the
 * environment's reel engine, line model, line render object and activators, the params' wild and
 * scatter icon sets, and a BaseWildEnumerator sized by Params.WildSize. It passes the stored
 * components and BlinkIconIndexes along with them. BlinkIconIndexes is read at that moment, so it
 * has to be set before initialization runs.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Configs;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Actions.SkipAnimationComponents;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    internal class RiverActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// Read once, in OnInitialize. Assigning a new array to this field afterwards does not
        /// replace the array reference already handed to the builder.
        /// </summary>
        public int[] BlinkIconIndexes;
        private readonly RiverRandomWildComponent _riverRandomWildComponent;
        private readonly RiverFeatureSwitcherComponent _featureSwitcher;
        private readonly RiverBoatScatterPayComponent _riverBoatScatterPayComponent;
        private readonly RiverBoatRandomMultiplierComponent _riverBoatRandomMultiplierComponent;
        private readonly RiverBoatScatterBottomPanelComponent _bottomPanelComponent;
        private readonly SkipAnimationComponent _skipAnimationComponent;

        public RiverActionPlanBuilderComponent(
            RiverFeatureSwitcherComponent featureSwitcher, 
            RiverRandomWildComponent riverRandomWildComponent,
            RiverBoatScatterPayComponent riverBoatScatterPayComponent,
            RiverBoatRandomMultiplierComponent riverBoatRandomMultiplierComponent,
            RiverBoatScatterBottomPanelComponent bottomPanelComponent, 
            SkipAnimationComponent skipAnimationComponent)
	    {
            _featureSwitcher = featureSwitcher;
            _riverRandomWildComponent = riverRandomWildComponent;
            _riverBoatScatterPayComponent = riverBoatScatterPayComponent;
            _riverBoatRandomMultiplierComponent = riverBoatRandomMultiplierComponent;
            _bottomPanelComponent = bottomPanelComponent;
            _skipAnimationComponent = skipAnimationComponent;

	    }    

        protected override void OnInitialize()
        {
            // Overwrites whatever builder the environment held before, so any code that reads
            // GameEnvironment.ActionPlanBuilder after initialization gets this River builder.
            GameEnvironment.ActionPlanBuilder = new RiverActionPlanBuilder(GameEnvironment.ReelEngine, 
                GameEnvironment.LineModel, 
                GameEnvironment.LineRenderObject, 
                FastString.Make(""),
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize), 
                _featureSwitcher,
                _riverRandomWildComponent,
                _riverBoatScatterPayComponent,
                _riverBoatRandomMultiplierComponent,
                _bottomPanelComponent, 
                _skipAnimationComponent,BlinkIconIndexes);
        }
    }
}
