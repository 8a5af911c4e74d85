/*
 * Installs LoveBoatActionPlanBuilder at initialisation with the shared engine, line and activator
 * objects, an empty animation name and a wild enumerator built with 1.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game276
{
	internal class LoveBoatActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new LoveBoatActionPlanBuilder(GameEnvironment.ReelEngine, 
				GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
				"",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
		}
	}
}
