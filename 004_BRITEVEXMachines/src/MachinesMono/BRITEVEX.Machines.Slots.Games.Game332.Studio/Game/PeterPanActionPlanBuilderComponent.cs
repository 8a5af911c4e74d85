/*
 * On initialization, creates the game's action plan builder and publishes it through
 * GameEnvironment. It passes the environment's engine, line and activator objects, the icon lists
 * from Params, an empty animation name, and a wild enumerator constructed with 1.
 */
using Evtero;
using ReelsEngine.ReelRoom;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
	internal class PeterPanActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new PeterPanActionPlanBuilder(
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				FastString.Make(""),
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				Params.BonusIcons,
				new ReelsEngine.BaseWildEnumerator(1)
				);
		}
	}
}
