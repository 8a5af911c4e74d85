/*
 * On initialize, replaces the environment's action plan builder with JadeEmpressActionPlanBuilder.
 * It is wired to the reel engine, line model and renderer, three activators, the configured wild
 * and scatter icons, an empty animation name and a wild enumerator sized by Params.WildSize.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds;

namespace BRITEVEX.Machines.Slots.Games.Game319
{
    class JadeEmpressActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new JadeEmpressActionPlanBuilder(
                GameEnvironment.ReelEngine, 
                GameEnvironment.LineModel, 
                GameEnvironment.LineRenderObject,
                "", GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize));
        }
    }
}
