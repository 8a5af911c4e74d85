/*
 * When it initializes, installs an unmodified RegularWildActionPlanBuilder as the environment's
 * action plan builder. It passes the same arguments as the game 293 and bonus-blink builder
 * components, including BaseWildEnumerator(1).
 */
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common;
using Evtero;
using ReelsEngine;

namespace BRITEVEX.Machines.Slots.Games.Game3
{
	public class FarmActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
            GameEnvironment.ActionPlanBuilder = new RegularWildActionPlanBuilder(GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject, string.Empty,
                GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator, GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons, new BaseWildEnumerator(1));
		}
	}
}
