/*
 * Locks or unlocks a progressive feature according to the player's total bet segment. InitData
 * takes the segmentation id from FeatureId, and HandleEvent reads segment state events for that
 * id. The first matching event sets the state and raises ProgressiveStateInited. Later events
 * raise ProgressiveStateChanged only when the lock flips. Every event is still passed to the base
 * handler.
 */
using System;
using System.Collections.Generic;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;

namespace BRITEVEX.Machines.Slots.Components.Segmentation
{
    public class SegmentationTotalBetProgressiveLockerComponent : SlotComponentBase, IProgressiveLock
    {
        public string SegmentationId;

        private readonly ITotalBetSegmentation _totalBetSegmentation;
        private readonly ICompositeTotalBet _compositeTotalBet;

        /// <summary>
        /// Starts unlocked, so IsProgressiveUnlocked is true before any segment event arrives.
        /// </summary>
        private bool _unlocked = true;
        private bool _isProgressiveStateInited;

        /// <summary>
        /// The empty default handlers let the events be raised without null checks.
        /// </summary>
        public event Action<ProgressiveLockState> ProgressiveStateChanged = state => { };
        public event Action<ProgressiveLockState> ProgressiveStateInited = state => { };

        public SegmentationTotalBetProgressiveLockerComponent(ITotalBetSegmentation totalBetSegmentation, ICompositeTotalBet compositeTotalBet)
        {
            _totalBetSegmentation = totalBetSegmentation;
            _compositeTotalBet = compositeTotalBet;
        }

        public bool IsProgressiveUnlocked
        {
            get { return _unlocked; }
        }

        public double GetMinTotalBetForUnlock()
        {
            var bet = _totalBetSegmentation.GetSegmentByFeatureName(SegmentationId);
            // NaN from the segmentation yields 0. Any other segment value is converted through the
            // composite total bet.
            return double.IsNaN(bet) ? 0 : _compositeTotalBet.GetTotalBetByCompositeTotalBet(bet);
        }

        public override void InitData(Dictionary<string, object> data)
        {
            // A missing FeatureId leaves SegmentationId as it was. While SegmentationId is null,
            // HandleEvent ignores all segment events.
            if (data.ContainsKey("FeatureId"))
            {
                SegmentationId = Convert.ToString(data["FeatureId"]);
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            SegmentationTotalBetChangedState state;
            if (SegmentationId != null && SegmentationTotalBetChangedEvent.TryGetSegmentState(e, SegmentationId, out state))
            {
                var unlocked = IsProgressiveUnlockedByState(state);
                if (!_isProgressiveStateInited)
                {
                    _isProgressiveStateInited = true;
                    _unlocked = unlocked;
                    ProgressiveStateInited(State);
                }
                else if (unlocked != _unlocked)
                {
                    _unlocked = unlocked;
                    ProgressiveStateChanged(State);
                }
            }

            return base.HandleEvent(e);
        }

        private ProgressiveLockState State
        {
            get { return _unlocked ? ProgressiveLockState.Unlocked : ProgressiveLockState.Locked; }
        }

        private static bool IsProgressiveUnlockedByState(SegmentationTotalBetChangedState state)
        {
            // Only BelowSegment locks, and every other state counts as unlocked.
            return state != SegmentationTotalBetChangedState.BelowSegment;
        }
    }
}
