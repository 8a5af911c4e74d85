/*
 * Replaces the base builder with an AnticipatorIconBlinkActionPlanBuilder that uses a wild size of
 * 1. It also passes the public IconIndex, the row whose icon on each anticipated reel is made to
 * blink.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class AnticipatorIconBlinkActionPlanBuilderComponent:ActionPlanBuilderComponent
	{
		public int IconIndex;

		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new AnticipatorIconBlinkActionPlanBuilder(
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				"",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new BaseWildEnumerator(1),
				IconIndex);
		}
	}
}
