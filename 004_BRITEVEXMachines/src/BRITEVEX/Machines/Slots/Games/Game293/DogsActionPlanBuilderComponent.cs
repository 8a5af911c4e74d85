/*
 * When it initializes, installs a DogsActionPlanBuilder as the environment's action plan builder,
 * passing the environment's engine, line and activator objects, the wild and scatter lists from
 * Params, and a BaseWildEnumerator(1).
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game293
{
	public class DogsActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
            GameEnvironment.ActionPlanBuilder = new DogsActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
		}
	}
}
