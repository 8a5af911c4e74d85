/*
 * Installs a MojoAnticipatorIconBlinkActionPlanBuilder as the game environment's action plan
 * builder, made from the environment's reel engine, line model and activators plus the wild and
 * scatter icons from Params.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Animations;
using BRITEVEX.Machines.Slots.Model;
using BRITEVEX.Machines.Slots.Network;

namespace BRITEVEX.Machines.Slots.Games.Game334
{
    public class MojoAnticipatorIconBlinkActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// Passed as is to the builder in OnInitialize, so it must be set before then; assigning a
        /// new array afterwards does not reach the builder.
        /// </summary>
        public  int[] BlinkIconIndexes;

        protected override void OnInitialize()
        {
            GameEnvironment.ActionPlanBuilder = new MojoAnticipatorIconBlinkActionPlanBuilder(GameEnvironment.ReelEngine,
                GameEnvironment.LineModel, GameEnvironment.LineRenderObject,"",
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1), BlinkIconIndexes);
        }
    }
}
