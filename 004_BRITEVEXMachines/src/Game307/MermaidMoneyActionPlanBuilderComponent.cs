/*
 * Installs a plain BaseActionPlanBuilder for game 307 with an empty animation name. It is paired
 * with the game's own wild enumerator, built with a wild size of 3 rows.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;

namespace BRITEVEX.Machines.Slots.Games.Game307
{
	internal class MermaidMoneyActionPlanBuilderComponent : ActionPlanBuilderComponent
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
				new MermaidMoneyWildEnumerator(3));
		}
	}
}
