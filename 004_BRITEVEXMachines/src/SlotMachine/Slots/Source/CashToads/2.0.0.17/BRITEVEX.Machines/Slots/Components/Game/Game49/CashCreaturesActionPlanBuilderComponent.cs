/*
 * Installs CashCreaturesActionPlanBuilder as the environment's action plan builder at
 * initialization. Besides the usual engine, line model, renderer, activators, icon lists and empty
 * animation name, it sizes the BaseWildEnumerator from Params.WildSize. It also hands over the
 * slot state, which the builder reads to skip stopping start-spin sounds during free spins.
 */
using Evtero;
using ReelsEngine;
using ReelsEngine.BaseGame;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Game49;

namespace BRITEVEX.Machines.Slots.Games.Game49
{
	class CashCreaturesActionPlanBuilderComponent : ActionPlanBuilderComponent
	{
		protected override void OnInitialize()
		{
			GameEnvironment.ActionPlanBuilder = new CashCreaturesActionPlanBuilder( GameEnvironment.ReelEngine
																				  , GameEnvironment.LineModel
																				  , GameEnvironment.LineRenderObject
																				  , ""
																				  , GameEnvironment.AnticipatorActivator
																				  , GameEnvironment.WildActivator
																				  , GameEnvironment.FeatureActivator
																				  , Params.WildIcons
																				  , Params.ScatterIcons
																				  , new BaseWildEnumerator(Params.WildSize)
			                                                                      , GameEnvironment.SlotState );
		}
	}
}
