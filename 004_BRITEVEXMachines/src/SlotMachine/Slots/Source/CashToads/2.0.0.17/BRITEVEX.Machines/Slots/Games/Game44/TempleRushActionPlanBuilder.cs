/*
 * Regular-wild action plan builder whose only change is the anticipated spin stop. It runs the
 * bonus-blink anticipation stop and then fades out the start-spin sound. The constructor forwards
 * all arguments to RegularWildActionPlanBuilder, and every other plan is inherited.
 */
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using static ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra.SpinController;
using BRITEVEX.Machines.Slots.Games.Common;

namespace BRITEVEX.Machines.Slots.Games.Game44
{
	class TempleRushActionPlanBuilder : RegularWildActionPlanBuilder
	{
		private const int BonusIconDrawIdx = 0;

		/// <summary>
		/// Adds nothing to the base; the arguments go through in the same order.
		/// </summary>
		public TempleRushActionPlanBuilder( ReelEngine engine
		                                  , ILineModel lineModel
		                                  , IReelsLinesObject lineRenderer
		                                  , FastString animationName
		                                  , IReelAnimationActivator anticipatorActivator
		                                  , IReelAnimationActivator wildActivator
		                                  , IReelAnimationActivator featureActivator
		                                  , List<int> wildIcons
		                                  , List<int> scatterIcons
										  , IWildEnumerator wildEnumerator )
			:base( engine
			     , lineModel
			     , lineRenderer
			     , animationName
			     , anticipatorActivator
			     , wildActivator
			     , featureActivator
			     , wildIcons
			     , scatterIcons
				 , wildEnumerator )
		{}

		/// <summary>
		/// Builds a two-step sequence in which the fade is listed after AnticipationSpinStop, so
		/// the fade follows the anticipation stop instead of cutting the start-spin sound before
		/// it.
		/// </summary>
		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan( List<List<int>> viewReels
		                                                                   , IAnticipationConfig config
		                                                                   , ISpinConfig spinConfig
		                                                                   , IReelSoundModel sounds )
		{
			// GetStartSpinSound is called while the plan is built, so the fade targets whichever
			// start-spin sound the model returns at that moment.
			var actions = new List<AbstractIntervalAction>()
			              {
				              BonusBlinkActionBlanBuilder.AnticipationSpinStop( engine
				                                                              , viewReels
				                                                              , config
				                                                              , spinConfig
				                                                              , anticipatorActivator
				                                                              , sounds ),
							  Sounds.FadeStop( sounds.GetStartSpinSound() )
			              };

			return new SequenceAction( actions, true );
		}
	}
}
