/*
 * On initialization, installs a RichesOfAsgardActionPlanBuilder as the environment's action plan
 * builder. It is built from the reel engine, line model, renderer and activators that
 * GameEnvironment holds at that moment.
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game306
{
	internal class RichesOfAsgardActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new RichesOfAsgardActionPlanBuilder(GameEnvironment.ReelEngine,
				GameEnvironment.LineModel,
				GameEnvironment.LineRenderObject,
				string.Empty,
				GameEnvironment.AnticipatorActivator,
				GameEnvironment.WildActivator,
				GameEnvironment.FeatureActivator,
				Params.WildIcons,
				Params.ScatterIcons,
				new ReelsEngine.BaseWildEnumerator(1));
		}
	}
}
