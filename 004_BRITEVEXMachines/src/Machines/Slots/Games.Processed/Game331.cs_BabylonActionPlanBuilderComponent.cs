/*
 * Installs a BabylonActionPlanBuilder as the game environment's action plan builder when the
 * component initializes. It passes the reel engine, the line model and its renderer, the
 * anticipator, wild and feature activators, the configured wild and scatter icons, a wild
 * enumerator sized by WildSize, and the sounds and slot state.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.Activation;
using BRITEVEX.Machines.Configuration;
using BRITEVEX.Machines.Slots.Common.ActionPlanBuilder;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Utils.Wild;

namespace BRITEVEX.Machines.Slots.Games.Game331
{
    internal class BabylonActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new BabylonActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject, (FastString) string.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons,
                Params.ScatterIcons,
                new BaseWildEnumerator(Params.WildSize), GameEnvironment.Sounds, GameEnvironment.SlotState);
        }
    }
}
