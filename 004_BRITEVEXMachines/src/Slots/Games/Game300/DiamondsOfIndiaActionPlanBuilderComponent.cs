/*
 * Installs the Diamonds of India action plan builder as the game's builder at initialization, fed
 * from the environment's reel engine, line model, renderer and activators.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game300
{
    class DiamondsOfIndiaActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // Passes an empty animation name.
            GameEnvironment.ActionPlanBuilder = new DiamondsOfIndiaActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, "", GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
        }
    }
}
