/*
 * Replaces the environment's action plan builder with a LovePandaActionPlanBuilder, and base
 * initialization is not called. It reads the anticipator, wild and feature activators from the
 * environment at this point, so the components that set them must initialize first.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using SYDENOR.Common.Controllers.Infra;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new LovePandaActionPlanBuilder(GameEnvironment.ReelEngine,
              GameEnvironment.LineModel, GameEnvironment.LineRenderObject, new FastString(string.Empty),
              GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
              Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(Params.WildSize));
        }
    }
}
