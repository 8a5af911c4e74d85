/*
 * On initialize, the environment's action plan builder is replaced with a
 * RockHistoryWildActionPlanBuilder. It is wired to the engine, line model, renderer and
 * activators, the configured wild and scatter icons, an empty animation name and a
 * BaseWildEnumerator created with 1.
 */
using ReelsEngine;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game33
{
	public class RockHistoryWildActionPlanBuilderComponent : RegularWildActionPlanBuilderComponent
	{
		#region Methods
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new RockHistoryWildActionPlanBuilder( GameEnvironment.ReelEngine, GameEnvironment.LineModel, GameEnvironment.LineRenderObject,
																					   new Evtero.FastString(""), GameEnvironment.AnticipatorActivator, GameEnvironment.WildActivator,
																					   GameEnvironment.FeatureActivator, Params.WildIcons, Params.ScatterIcons,
																					   new BaseWildEnumerator( 1 ) );
		}
		#endregion
	}
}
