/*
 * Installs FairyWingsActionPlanBuilder as the environment's action plan builder during
 * initialization. It wires the builder to the environment's reel engine, line model, line renderer
 * and three activators, the configured wild and scatter icons, an empty animation name and a
 * BaseWildEnumerator built with 1.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game41;

namespace BRITEVEX.Machines.Slots.Games.Game41
{
	public class FairyWingsActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new FairyWingsActionPlanBuilder( GameEnvironment.ReelEngine
																				  , GameEnvironment.LineModel
																				  , GameEnvironment.LineRenderObject
																				  , ""
																				  , GameEnvironment.AnticipatorActivator
																				  , GameEnvironment.WildActivator
																				  , GameEnvironment.FeatureActivator
																				  , Params.WildIcons
																				  , Params.ScatterIcons
																				  , new BaseWildEnumerator( 1 ) );
		}
	}
}
