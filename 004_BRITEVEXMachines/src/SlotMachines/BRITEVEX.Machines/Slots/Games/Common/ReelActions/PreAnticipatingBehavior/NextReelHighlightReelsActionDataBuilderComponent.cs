/*
 * Decides whether a reel gets an anticipation highlight and acceleration while reels stop. A
 * highlight needs three things: the configuration marks the reel as anticipated, at least
 * MinTriggerIconsForAnticipate earlier reels show a trigger icon, and either no win combination
 * has failed up to and including this reel or the reel is last for some win combination.
 * Acceleration needs the same count and configuration flag plus an existing highlight. InitData
 * can supply per-state thresholds, which OnStart then wires to state machine events.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.ReelActions.PreAnticipatingBehavior
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Dto;
	using Dto.StopReel;
	using JetBrains.Annotations;
	using SlotEngine;
	using Evtero.Events;
	using Evtero.Ext;

	public class NextReelHighlightReelsActionDataBuilderComponent : PreAnticipatingReelsActionDataBuilderComponent, IFeatureCore
	{
		/// <summary>
		/// Trigger-icon count threshold; stays 1 unless InitData ran and one of the state handlers
		/// below has fired.
		/// </summary>
		public int MinTriggerIconsForAnticipate = 1;
		private readonly Dictionary<string, int> _minTriggersIconsForAnticipate = new Dictionary<string, int>();
		private bool _flagConf;

		protected override int GetPreviousTriggerIcon(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.ReelInfo currentReelInfo)
		{
			// Of the trigger icons counted on earlier reels without highlight, picks the index of
			// the one with the most attempts.
			var triggerAttempts = ReelsStopAnimationDtoAnalyzer.GetAllTriggeredIconsAttemptsWithoutHighlight(reelStopAnimationInfos, currentReelInfo);
			var triggerIconIndexWithMaxAttempts = GetTriggerIconIndexWithMaxAttempts(triggerAttempts);
			return triggerIconIndexWithMaxAttempts;
		}

		protected override bool NeedCreateHighlightInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelsActionsContext context)
		{
			var isAnticipatedInConfig = reelInfo.IsAnticipatedInConfig;
			var canBeAnticipatedByMinTriggerIconsCount = CanBeAnticipatedByMinTriggerIconsCount(reelStopAnimationInfos, reelInfo);
			// The attempt list is recomputed for each analyzer call; both calls use the same
			// inputs.
			var isSafe = ReelsStopAnimationDtoAnalyzer.GetFailedWinCombinationTriggerIndexesIncludingCurrentReel(reelStopAnimationInfos, context.AnticipationConfig, reelInfo, ReelsStopAnimationDtoAnalyzer.GetAllTriggeredIconsAttemptsWithoutHighlight(reelStopAnimationInfos, reelInfo)).Count == 0
							|| ReelsStopAnimationDtoAnalyzer.IsReelLastForAnyWinCombination(context.AnticipationConfig, ReelsStopAnimationDtoAnalyzer.GetAllTriggeredIconsAttemptsWithoutHighlight(reelStopAnimationInfos, reelInfo));

			return isAnticipatedInConfig && canBeAnticipatedByMinTriggerIconsCount && isSafe;
		}

		protected override bool NeedCreateAccelerationInfo(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimationInfos, ReelStopAnimationInfo.TriggerIconInfo triggerIconInfo, ReelStopAnimationInfo.ReelInfo reelInfo, ReelStopAnimationInfo.HighlightInfo highlightInfo, ReelsActionsContext context)
		{
			return CanBeAnticipatedByMinTriggerIconsCount(reelStopAnimationInfos, reelInfo) && reelInfo.IsAnticipatedInConfig && highlightInfo != null;
		}

		private bool CanBeAnticipatedByMinTriggerIconsCount(IReadOnlyList<ReelStopAnimationInfo> reelStopAnimations, ReelStopAnimationInfo.ReelInfo current)
		{
			// Counts reels before the current one that have a trigger icon. Example: threshold 2,
			// trigger icons on reels 0 and 1, current reel 2: the count is 2, which passes.
			return reelStopAnimations.AsEnumerable().Count(reel => ReelsStopAnimationDtoAnalyzer.IsReelBeforeCurrentAndHasTriggerIcon(reel, current)) >= MinTriggerIconsForAnticipate;
		}

		protected override void OnStart()
		{
			base.OnStart();
			// Only true after InitData, so InitData must run before OnStart for the per-state
			// thresholds to be used.
			if (_flagConf)
			{
				base.OnStart();
				// Each handler replaces the threshold with the value stored for that state name
				// when the state is entered or the transition fires.
				StateMachine.FreeSpin.Entered += () => { MinTriggerIconsForAnticipate = _minTriggersIconsForAnticipate[nameof(StateMachine.FreeSpin)]; };
				StateMachine.RegularSpin.Entered += () => { MinTriggerIconsForAnticipate = _minTriggersIconsForAnticipate[nameof(StateMachine.RegularSpin)]; };
				StateMachine.InitToIdle.Triggered += (_) => { MinTriggerIconsForAnticipate = _minTriggersIconsForAnticipate[nameof(StateMachine.InitToIdle)]; };
				StateMachine.InitToFreeSpinRecovery.Triggered += (_) => { MinTriggerIconsForAnticipate = _minTriggersIconsForAnticipate[nameof(StateMachine.InitToFreeSpinRecovery)]; };
			}
		}

		/// <summary>
		/// All four keys must be present in data, or the indexer throws KeyNotFoundException.
		/// Calling it twice throws ArgumentException, because Dictionary.Add rejects keys that
		/// already exist. Values may be any type Convert.ToInt32 accepts.
		/// </summary>
		public void InitData(Dictionary<string, object> data)
		{
			_flagConf = true;
			_minTriggersIconsForAnticipate.Add(nameof(StateMachine.FreeSpin), Convert.ToInt32(data[nameof(StateMachine.FreeSpin)]));
			_minTriggersIconsForAnticipate.Add(nameof(StateMachine.RegularSpin), Convert.ToInt32(data[nameof(StateMachine.RegularSpin)]));
			_minTriggersIconsForAnticipate.Add(nameof(StateMachine.InitToIdle), Convert.ToInt32(data[nameof(StateMachine.InitToIdle)]));
			_minTriggersIconsForAnticipate.Add(nameof(StateMachine.InitToFreeSpinRecovery),
				Convert.ToInt32(data[nameof(StateMachine.InitToFreeSpinRecovery)]));
		}
	}
}
