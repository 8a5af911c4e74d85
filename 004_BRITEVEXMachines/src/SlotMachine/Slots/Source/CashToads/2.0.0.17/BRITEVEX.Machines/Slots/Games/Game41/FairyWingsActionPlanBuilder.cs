/*
 * Regular-wild action plan builder that changes two plans. The anticipated spin stop is delegated
 * to BonusBlinkActionBlanBuilder.AnticipationSpinStop with this builder's engine and anticipator
 * activator. The start-spin plan plays the start sound through Sounds.Play. All other plans come
 * from RegularWildActionPlanBuilder.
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

namespace BRITEVEX.Machines.Slots.Games.Game41
{
	public class FairyWingsActionPlanBuilder : RegularWildActionPlanBuilder
	{
		/// <summary>
		/// Passes every argument straight to RegularWildActionPlanBuilder in the same order; the
		/// builder adds no state of its own.
		/// </summary>
		public FairyWingsActionPlanBuilder( ReelEngine engine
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
		/// Uses the bonus-blink anticipation stop for every anticipated stop, passing the config,
		/// spin config and sounds through unchanged.
		/// </summary>
		public override AbstractIntervalAction BuildStopAnticipatedSpinPlan( List<List<int>> viewReels
		                                                                   , IAnticipationConfig config
		                                                                   , ISpinConfig spinConfig
		                                                                   , IReelSoundModel sounds )
		{
			return BonusBlinkActionBlanBuilder.AnticipationSpinStop( engine
			                                                       , viewReels
			                                                       , config
			                                                       , spinConfig
			                                                       , anticipatorActivator
			                                                       , sounds );
		}

		public override AbstractIntervalAction BuildStartSpinPlan( ISpinConfig config
		                                                         , IReelSoundModel sounds
		                                                         , IAnticipationConfig anticipatorConfig )
		{
			// Builds one sequence: stop anticipator animations, clear drawn win lines, play the
			// start-spin sound, then start the reels. The reels start after SpinStartDelay with
			// velocity (0, SpinSpeed), so only the second axis moves, and with
			// AccelerationDuration taken straight from the spin config.
			return new SequenceAction
			(
				BuildStopAnticipatorAnimations( anticipatorConfig ),
				Line.ClearLines( lineRenderer ),
				Sounds.Play( sounds.GetStartSpinSound() ),
				Spin.SpinStart( engine,
								config.SpinStartDelay,
								new Vector2D( 0, config.SpinSpeed ),
								config.AccelerationDuration )
			);
		}
	}
}
