/*
 * Installs a TexasBossActionPlanBuilder as the game's action plan builder when initialized,
 * feeding it the environment's engine, line, renderer and activator objects.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.Config;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game31
{
    internal class TexasBossActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        protected override void OnInitialize()
        {
            // The builder gets an empty animation name, the slot's wild and scatter icon lists,
            // and a BaseWildEnumerator constructed with 3.
            GameEnvironment.ActionPlanBuilder = new TexasBossActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                string.Empty,
                GameEnvironment.AnticipatorActivator,
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons, new BaseWildEnumerator(3));
        }
    }
}
