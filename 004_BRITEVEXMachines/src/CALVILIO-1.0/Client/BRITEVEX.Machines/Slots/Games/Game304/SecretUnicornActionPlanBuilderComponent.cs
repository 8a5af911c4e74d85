/*
 * Creates the action plan builder for this machine during initialization and stores it in
 * GameEnvironment. The builder takes the reel engine, line model, renderer and activators from the
 * environment and the icon lists from Params, plus a new respin animator.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304
{
    using Components;
    using ReelsEngine;
    using ReelsEngine.BaseGame;

    /// <summary>
    /// Creates and initializes ActionPlanBuilder for the current machine.
    /// </summary>
    internal class SecretUnicornActionPlanBuilderComponent : ActionPlanBuilderComponent
    {
        /// <summary>
        /// Passes an empty animation name and a BaseWildEnumerator sized by Params.WildSize.
        /// </summary>
        protected override void OnInitialize()
		{
            GameEnvironment.ActionPlanBuilder = new SecretUnicornActionPlanBuilder(
                GameEnvironment.ReelEngine,
                GameEnvironment.LineModel,
                GameEnvironment.LineRenderObject,
                string.Empty,
                GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
                GameEnvironment.FeatureActivator,
                Params.WildIcons,
                Params.ScatterIcons,
				new BaseWildEnumerator(Params.WildSize),
                CreateRespinAnimator()
            );
        }

        /// <summary>
        /// The respin animator works on the root scene, reel engine and icon model, with an empty
        /// string and "static" passed as they stand.
        /// </summary>
        private SecretUnicornRespinAnimator CreateRespinAnimator()
        {
            return new SecretUnicornRespinAnimator(
                GameEnvironment.RootScene, 
                GameEnvironment.ReelEngine,
                GameEnvironment.IconModel,
                string.Empty,
                "static"
            );
        }
    }
}
