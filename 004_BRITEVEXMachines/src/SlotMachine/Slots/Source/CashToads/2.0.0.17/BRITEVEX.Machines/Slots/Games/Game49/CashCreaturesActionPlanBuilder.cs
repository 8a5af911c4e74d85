using System;
using System.Linq;
using System.Collections.Generic;
using Evtero;
using Evtero.Actions;
using ReelsEngine;
using ReelsEngine.BaseGame;
using ReelsEngine.BaseGame.ActionPlans;
using ReelsEngine.BaseGame.Config;
using ReelsEngine.Lines;
using ReelsEngine.ReelsSceneObjects;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Slots.Components.Infra.ReelsEngine;
using BRITEVEX.Machines.Slots.Components.Infra.SpinController;
using BRITEVEX.Machines.Slots.Games.Common;
using static BRITEVEX.Machines.Slots.Games.Common.RegularWildActionPlans;
using BRITEVEX.Machines.Slots.Games.Game49.Animation;

namespace BRITEVEX.Machines.Slots.Games.Game49
{
	class CashCreaturesActionPlanBuilder : RegularWildActionPlanBuilder
	{
		readonly SlotStateProvider _slotState;

		public CashCreaturesActionPlanBuilder( ReelEngine engine
		                                     , ILineModel lineModel
		                                     , IReelsLinesObject lineRenderer
		                                     , FastString animationName
		                                     , IReelAnimationActivator anticipatorActivator
		                                     , IReelAnimationActivator wildActivator
		                                     , IReelAnimationActivator featureActivator
		                                     , List<int> wildIcons
		                                     , List<int> scatterIcons
		                                     , IWildEnumerator wildEnumerator
		                                     , SlotStateProvider slotState )
			:base(engine, lineModel, lineRenderer, animationName, anticipatorActivator, wildActivator, featureActivator, wildIcons, scatterIcons, wildEnumerator)
		{
			_slotState = slotState;
		}

		public override AbstractIntervalAction BuildStopRegularSpinPlan( List<List<int>> viewReels
		                                                               , ReelsEngine.BaseGame.Config.ISpinConfig config
		                                                               , IReelSoundModel sounds )
		{
			Action<int> playstop = reel =>
				{
					var soundSceneObject = sounds.GetStopReelSound( reel );
					if( soundSceneObject != null )
						soundSceneObject.Play();
				};

			return new SequenceAction(
				new FuncAction(() => engine.ReelDirectionChange += playstop, true),
				base.BuildStopRegularSpinPlan( viewReels, config, sounds ),
				new FuncAction(() => engine.ReelDirectionChange -= playstop, true)
);
		}

		protected override AbstractIntervalAction GetStartLineSoundAction( AnimationLinesData data
		                                                                 , ReelsEngine.BaseGame.Config.ISpinConfig config
		                                                                 , IReelSoundModel sounds )
		{
			return new SequenceAction(
				GetStopStartSpinSoundActions( data, sounds ),
				Common.RegularWildActionPlans.Sounds.StartLineSound( engine
								 , data
								 , animationName
								 , config.BlinkDuration
								 , config.BlinkIterations
								 , sounds
								 , WildIcons
								 , false ) );
		}

		public override AbstractIntervalAction BuildScatterLineAnimation( List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines
																		, List<List<int>> viewReels
																		, ReelsEngine.BaseGame.Config.ISpinConfig config
																		, IAnticipationConfig anticipatorConfig
																		, IReelSoundModel sounds )
		{
			return new SequenceAction( GetStopStartSpinSoundActions( sounds ),
									   base.BuildScatterLineAnimation( winLines, viewReels, config, anticipatorConfig, sounds ) );
		}
		public override AbstractIntervalAction BuildBonusLineAnimation( List<ReelsEngine.BaseGame.ReelNetAPI.Line> winLines
																	  , List<List<int>> viewReels
																	  , ReelsEngine.BaseGame.Config.ISpinConfig config
																	  , IAnticipationConfig anticipatorConfig
																	  , IReelSoundModel sounds )
		{
			return new SequenceAction( GetStopStartSpinSoundActions( sounds ),
									   base.BuildBonusLineAnimation( winLines, viewReels, config, anticipatorConfig, sounds ) );
		}

		private AbstractIntervalAction GetStopStartSpinSoundActions( AnimationLinesData data, IReelSoundModel sounds )
		{
			if( data[0].LinesBatch.Count == 0 )
				return new EmptyAction();

			return GetStopStartSpinSoundActions( sounds );
		}

		private AbstractIntervalAction GetStopStartSpinSoundActions( IReelSoundModel sounds )
		{
			if( _slotState.IsFreespins || _slotState.IsGiftFreeSpins )
				return new EmptyAction();

			var actions = new List<AbstractIntervalAction>();
			var m = sounds as AlternatingReelSoundModel;
			if( m != null )
				actions.AddRange( m.GetAllStartSpinSounds()
				                   .Where( s => s.Player.State != Evtero.AudioPlayers.PlayerState.Stopped )
								   .Select( ReelsEngine.BaseGame.ActionPlans.Sounds.Stop ) );
			return new ParallelAction( actions );
		}
	}
}
