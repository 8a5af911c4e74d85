/*
 * Locks and unlocks the jackpot by total-bet segment instead of by bet range index. Segment state
 * arrives through SegmentationTotalBetChangedEvent filtered by SegmentationId. The first matching
 * event applies the init/stop state names, and later ones apply the bet-range-changed names. The
 * latest state is stored so the free-spin overrides can test it when free spins start or stop.
 * Tapping the locked button raises the total bet to the segment's composite total bet.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.JackpotUnlocker
{
    using Core.Controllers.Infra.Events;

    using Linq.Extras;

    using BRITEVEX.Machines.Slots.Components.Segmentation;
    using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
    using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
    using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;

    public class SegmentationJackpotUnlockerComponent : JackpotUnlockerComponent
    {
        /// <summary>
        /// Feature name used both to find the segment and to match incoming events. It must be set
        /// before events arrive.
        /// </summary>
        public string SegmentationId;

        private readonly ITotalBetSegmentation _totalBetSegmentation;
        private readonly ICompositeTotalBet _compositeTotalBet;

        /// <summary>
        /// False until the first matching segment event. It chooses between the init and changed
        /// state names.
        /// </summary>
        private bool _isProgressiveStateInited;

        /// <summary>
        /// Latest segment state for this feature, read by OnStartFreeSpins and OnStopFreeSpins.
        /// </summary>
        private SegmentationTotalBetChangedState _featureState;

        public SegmentationJackpotUnlockerComponent(
            AnimationPlayerComponent animationPlayerComponent,
            BetCalculator betCalculator,
            IBetRange betRangeComponent,
            ITotalBetSegmentation totalBetSegmentation,
            ICompositeTotalBet compositeTotalBet)
            : base(animationPlayerComponent, betCalculator, betRangeComponent)
        {
            _totalBetSegmentation = totalBetSegmentation;
            _compositeTotalBet = compositeTotalBet;
        }

        protected override double GetMinTotalBet()
        {
            var bet = _totalBetSegmentation.GetSegmentByFeatureName(SegmentationId);
            // The minimum bet that unlocks the feature is the total bet of this feature's segment,
            // so a tap on the locked button raises the bet to that value.
            return _compositeTotalBet.GetTotalBetByCompositeTotalBet(bet);
        }

        protected override void OnStartFreeSpins()
        {
            // The same gate and state choice as the base class. Only the unlock test differs: it
            // uses the segment state instead of the bet range index.
            if ((FeatureLockedFlag && Configuration.ChangeButtonStateOnFreeSpin)
                || !Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty())
            {
                var stateName = Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty()
                                    ? Configuration.DisableButtonOnInitAndStopFreeSpinState
                                    : Configuration.BetRangeLessForUnlockDuringFreeSpins;

                if (!Configuration.BetRangeSufficientForUnlockDuringFreeSpins.IsNullOrEmpty())
                {
                    // With a "sufficient" state configured, an unlocked segment leaves the button
                    // untouched for the whole free-spin start.
                    if (IsProgressiveUnlockedByState(_featureState))
                    {
                        return;
                    }

                    stateName = Configuration.BetRangeSufficientForUnlockDuringFreeSpins;
                }

                SetButtonState(stateName);
            }
        }

        protected override void OnStopFreeSpins()
        {
            if ((FeatureLockedFlag && Configuration.ChangeButtonStateOnFreeSpin)
                || !Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty())
            {
                // An unlocked segment gets the disable-named state and a locked one gets the
                // enable-named state, matching what UpdateFeature sets outside free spins.
                SetButtonState(
                        IsProgressiveUnlockedByState(_featureState)
                            ? Configuration.DisableButtonOnInitAndStopFreeSpinState
                            : Configuration.EnableButtonOnInitAndStopFreeSpinState);
            }
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Only events for this SegmentationId are handled; others fall through to the final
            // return.
            if (SegmentationTotalBetChangedEvent.TryGetSegmentState(e, SegmentationId, out var state))
            {
                _featureState = state;
                if (_isProgressiveStateInited)
                {
                    UpdateFeature(
                        state,
                        Configuration.EnableButtonOnBetRangeChangedState,
                        Configuration.DisableButtonOnBetRangeChangedState);
                }
                else
                {
                    UpdateFeature(
                        state,
                        Configuration.EnableButtonOnInitAndStopFreeSpinState,
                        Configuration.DisableButtonOnInitAndStopFreeSpinState);

                    _isProgressiveStateInited = true;
                }
            }

            // False is returned for every event, including handled ones, so the event stays
            // available to other handlers.
            return false;
        }

        private void UpdateFeature(
            SegmentationTotalBetChangedState currentState,
            string enabledButtonState,
            string disabledButtonState)
        {
            var isChangedBetRange = IsProgressiveUnlockedByState(currentState);
            // A segment below the threshold on an unlocked feature locks it through
            // SetDisableFeature, with the enable-named state as the base class does.
            if (!isChangedBetRange && !FeatureLockedFlag)
            {
                SetDisableFeature(enabledButtonState, isChangedBetRange);
            }
            else if (FeatureLockedFlag)
            {
                SetEnableFeature(disabledButtonState, isChangedBetRange);
            }

            // Runs after either branch, so the button's Disabled flag always follows
            // FeatureLockedFlag.
            ChangeBtnDisableState();
        }

        private bool IsProgressiveUnlockedByState(SegmentationTotalBetChangedState currentState)
        {
            // Only AboveSegment and EqualSegment count as unlocked; every other segment state is
            // treated as locked.
            return currentState == SegmentationTotalBetChangedState.AboveSegment ||
                   currentState == SegmentationTotalBetChangedState.EqualSegment;
        }
    }
}
