/*
 * Installs BloodyWinsActionPlanBuilder as the environment's action plan builder at initialization.
 * It passes the environment's reel engine, line model, line renderer and activators, the
 * configured wild and scatter icons, an empty animation name and a BaseWildEnumerator built with
 * 3.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game43;

namespace BRITEVEX.Machines.Slots.Games.Game43
{
	class BloodyWinsActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new BloodyWinsActionPlanBuilder( GameEnvironment.ReelEngine
																				  , GameEnvironment.LineModel
																				  , GameEnvironment.LineRenderObject
																				  , ""
																				  , GameEnvironment.AnticipatorActivator
																				  , GameEnvironment.WildActivator
																				  , GameEnvironment.FeatureActivator
																				  , Params.WildIcons
																				  , Params.ScatterIcons
																				  , new BaseWildEnumerator( 3 ) );
		}
	}
}
