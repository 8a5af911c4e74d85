/*
 * Installs a BaseActionPlanBuilder as the environment's action plan builder during initialization,
 * built from the environment's reel engine, line and activator objects, an empty animation name
 * and the configured wild and scatter icons.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;

namespace BRITEVEX.Machines.Slots.Components
{
	public class ActionPlanBuilderComponent : SlotComponentBase
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new BaseActionPlanBuilder(
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				"",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new BaseWildEnumerator(Params.WildSize));
		}
	}
}
