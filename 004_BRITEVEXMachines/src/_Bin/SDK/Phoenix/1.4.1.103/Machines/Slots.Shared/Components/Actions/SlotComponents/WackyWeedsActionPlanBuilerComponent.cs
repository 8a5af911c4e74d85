/*
 * Installs a WackyWeedsActionPlanBuilder as the game's action plan builder when this component
 * initializes.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game27
{
    class WackyWeedsActionPlanBuilerComponent : RegularWildActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // Each argument except the enumerator is read from GameEnvironment or Params, so both
            // must already be populated when OnInitialize runs.
            GameEnvironment.ActionPlanBuilder = new WackyWeedsActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel,
                    GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator,
                    GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, 
                    Params.ScatterIcons, new BaseWildEnumerator(1));
        }
    }
}
