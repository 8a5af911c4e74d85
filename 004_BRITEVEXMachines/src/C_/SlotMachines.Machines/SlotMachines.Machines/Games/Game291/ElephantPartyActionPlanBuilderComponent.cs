/*
 * Installs ElephantPartyActionPlanBuilder as the game's action plan builder on initialization. It
 * wires in the environment's reel engine, line model, renderer and activators, an empty animation
 * name, the configured wild and scatter icons, and a BaseWildEnumerator(1).
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game291
{
    class ElephantPartyActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new ElephantPartyActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, FastString.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
        }
    }
}
