/*
 * Replaces the environment's action plan builder during initialization with the Love in Venice
 * builder. It passes an empty animation name, a wild enumerator sized by Params.WildSize, and the
 * environment's reel engine, line objects and activators.
 */
using Evtero;
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game47
{
    internal class LoveInVeniceActionPlanBuilderComponent : OldExpandingWildActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new LoveInVeniceActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, FastString.Make(""),
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize));
        }
    }
}
