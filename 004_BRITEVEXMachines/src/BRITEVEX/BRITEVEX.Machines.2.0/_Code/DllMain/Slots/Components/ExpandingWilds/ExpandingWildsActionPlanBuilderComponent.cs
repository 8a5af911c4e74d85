/*
 * On initialization, replaces the environment's action plan builder with an
 * ExpandingWildsActionPlanBuilder. It is wired to the current reel engine, line model, line
 * renderer and activators, the wild and scatter icon parameters, an empty FastString and a
 * BaseWildEnumerator sized by Params.WildSize.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components.ExpandingWilds.Dto;

namespace BRITEVEX.Machines.Slots.Components.ExpandingWilds
{
    internal class ExpandingWildsActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The environment members are read at this moment, so they must already be set when
            // OnInitialize runs.
            GameEnvironment.ActionPlanBuilder = new ExpandingWildsActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString)string.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize));
        }
    }
}
