/*
 * Installs a SpinUpActionPlanBuilder as the game environment's action plan builder when the
 * component initializes. The builder is wired to the environment's reel engine, line model, line
 * renderer and anticipator, wild and feature activators, and gets the wild and scatter icon lists
 * from the component parameters.
 */
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using BRITEVEX.Machines.Slots.Games.Common.WildsBox;
using BRITEVEX.Shared.Audio;
using BRITEVEX.Shared.Common;
using Evtero;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
	internal class SpinUpActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new SpinUpActionPlanBuilder (
				GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				"",
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new BaseWildEnumerator (1)
			);
		}
	}
}
