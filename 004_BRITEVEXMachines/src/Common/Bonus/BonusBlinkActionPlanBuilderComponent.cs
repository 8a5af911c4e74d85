/*
 * On initialize, replaces the environment's ActionPlanBuilder with a BonusBlinkActionPlanBuilder.
 * It is built from the environment's engine, line and activator objects, the wild and scatter
 * icons in Params, an empty animation name and BaseWildEnumerator(1).
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Common.Bonus
{
	public class BonusBlinkActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new BonusBlinkActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty, GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
		}
	}
}
