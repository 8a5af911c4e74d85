/*
 * When initialized, builds a FreeFallActionPlanBuilder and stores it as
 * GameEnvironment.ActionPlanBuilder. The builder receives the environment's reel engine, line and
 * icon renderers, and activators, along with this component's wild and scatter icon parameters,
 * and a wild enumerator created with 1.
 */
namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
	using ReelsEngine;

	using BRITEVEX.Machines.Slots.Components;
	using BRITEVEX.Machines.Slots.Games.Common.ActionPlanBuilder;

	public class SimpleFreeFallActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		#region Constants

		private const string AnimationName = "anim0";

		private const string BangAnimationName = "anim1";

		private const int FallDelay = 200;

		#endregion

		#region Public Methods and Operators

		protected override void OnInitialize()
		{
			// The reel engine is cast with "as", so an engine that is not a FreeFallReelsEngine
			// reaches the builder as null.
			GameEnvironment.ActionPlanBuilder =
				new FreeFallActionPlanBuilder(
					GameEnvironment.ReelEngine as Engine.FreeFallReelsEngine,
					GameEnvironment.LineModel, GameEnvironment.LineRenderObject, GameEnvironment.AnimIconRenderObject, 
					AnimationName, BangAnimationName, FallDelay, GameEnvironment.AnticipatorActivator, 
					GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, 
					this.Params.WildIcons,
					this.Params.ScatterIcons, 
					new BaseWildEnumerator(1));
		}

		#endregion
	}
}
