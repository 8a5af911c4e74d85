/*
 * Installs the game's own action plan builder into GameEnvironment, passing the shared reel
 * engine, line objects, activators, wild and scatter icons, and a BaseWildEnumerator.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
    internal class EnchantedOzActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// base.OnInitialize is not called, so only this builder is assigned.
        /// </summary>
        protected override void OnInitialize()
        {

            GameEnvironment.ActionPlanBuilder = new EnchantedOzActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject, "", 
                GameEnvironment.AnticipatorActivator, 
                GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons, Params.ScatterIcons,
                new BaseWildEnumerator(1)
                );


        }
    }
}
