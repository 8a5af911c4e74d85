/*
 * When it initializes, installs a BonusBlinkActionBlanBuilder as the environment's action plan
 * builder, with the same engine, line, activator, icon list and BaseWildEnumerator(1) arguments as
 * the other builder components.
 */
using BRITEVEX.Machines.Slots.Components;
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Common
{
	public class BonusBlinkActionBlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new BonusBlinkActionBlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty,
				GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
		}
	}
}
