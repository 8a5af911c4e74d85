/*
 * Installs the game's action-plan builder during initialization, wiring it to the reel engine,
 * line model and renderer, the activators and the configured wild and scatter icons, with an empty
 * animation name.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game22
{
	internal class XtravaganzaActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new XtravaganzaActionBlanBuilder(
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				(Evtero.FastString) "",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new BaseWildEnumerator(1));
		}
	}
}
