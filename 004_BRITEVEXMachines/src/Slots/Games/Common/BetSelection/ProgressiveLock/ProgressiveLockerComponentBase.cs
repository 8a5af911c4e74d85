/*
 * Tracks whether the progressive is unlocked by comparing a bet range id against a configured
 * threshold, and leaves the visuals to subclasses. The state is computed on initialize. It is
 * recomputed on the init event, which always notifies ProgressiveStateInited, and on the
 * selection-changed event, which notifies ProgressiveStateChanged only when the state flips.
 * OnStart subscribes the subclass freespin handlers, and OnStop removes them along with the touch
 * handler. Touching the locker while it is locked raises the total bet to the unlock minimum.
 */
using System;
using Core.Controllers.Infra.Events;
using Evtero.Events;
using Evtero.Ext.Utils;
using Evtero.Scene.V3;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ProgressiveStates;
using BRITEVEX.SlotEventDispatcher;
using BRITEVEX.SlotEventDispatcher.EventData;

namespace BRITEVEX.Machines.Slots.Games.Common.BetSelection.ProgressiveLock
{
    public abstract class ProgressiveLockerComponentBase : SlotComponentBase, IProgressiveLock
    {
        private const string InitBetRangeSelectedIndexEvent = "InitBetRangeSelectedIndexEvent";
        private const string BetRangeSelectedIndexChangedEvent = "BetRangeSelectedIndexChangedEvent";

        protected readonly IBetRange BetRange;
        protected readonly BetCalculator BetCalculator;

        public ProgressiveLockerSettings LockerSettings;

        protected WidgetNode ProgressiveLocker;
        protected BitmapTextNode UnlockProgressiveText;

        /// <summary>
        /// Prevents subscribing OnLockerTouched twice, and skips removal when it was never added.
        /// </summary>
        private bool _touchAreaEnabled;
        private bool _unlocked;

        /// <summary>
        /// Initialized with empty handlers, so raising the events needs no null check.
        /// </summary>
        public event Action<ProgressiveLockState> ProgressiveStateChanged = state => { };
        public event Action<ProgressiveLockState> ProgressiveStateInited = state => { };

        protected ProgressiveLockerComponentBase(IBetRange betRange, BetCalculator betCalculator)
        {
            BetRange = betRange;
            BetCalculator = betCalculator;
        }

        public bool IsProgressiveUnlocked
        {
            get { return _unlocked; }
        }

        public double GetMinTotalBetForUnlock()
        {
            // LockerSettings must be non-null here, unlike in IsUnlockedIn, which treats null as
            // unlocked.
            return BetRange.GetMinTotalBetByRangeId(LockerSettings.UnlockBetRangeId);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _unlocked = IsUnlockedIn(BetRange.CurrentBetRangeId);
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (UnlockProgressiveText != null)
            {
                // Shows the minimum total bet of the unlock range.
                UnlockProgressiveText.ChangeText(GetMinTotalBetForUnlock());
            }

            SetProgressiveLocker();
            GameEnvironment.SlotState.StartGeneralFreeSpins += StartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins += StopFreeSpins;
        }

        protected override void OnStop()
        {
            GameEnvironment.SlotState.StartGeneralFreeSpins -= StartFreeSpins;
            GameEnvironment.SlotState.StopGeneralFreeSpins -= StopFreeSpins;
            // The touch handler is removed on stop, so a stopped component ignores locker touches.
            DisableProgressiveTouchArea();
            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            IntEventData data;
            if (SimpleEventWithId.TryGetSimpleEventData(e, InitBetRangeSelectedIndexEvent, out data))
            {
                // The init event always re-applies the locker and notifies, even when the state
                // has not changed.
                _unlocked = IsUnlockedIn(data.Value);
                SetProgressiveLocker();
                ProgressiveStateInited(State);
            }
            else if (SimpleEventWithId.TryGetSimpleEventData(e, BetRangeSelectedIndexChangedEvent, out data))
            {
                var unlocked = IsUnlockedIn(data.Value);
                // Example: threshold 3 while locked; a change to range 4 unlocks and fires the
                // event, and a later change to 5 fires nothing.
                if (unlocked != _unlocked)
                {
                    _unlocked = unlocked;
                    UpdateLocker();
                    ProgressiveStateChanged(State);
                }
            }

            // Every event is passed on to the base handler, whether or not it was recognised.
            return base.HandleEvent(e);
        }

        protected abstract void SetProgressiveLocker();

        protected abstract void UpdateLocker();

        protected abstract void StartFreeSpins(SpinResponseEx response);

        protected abstract void StopFreeSpins(SpinResponseEx response);

        protected void EnableProgressiveTouchArea()
        {
            if (_touchAreaEnabled || ProgressiveLocker == null)
            {
                return;
            }

            ProgressiveLocker.TouchEvent += OnLockerTouched;
            _touchAreaEnabled = true;
        }

        protected void DisableProgressiveTouchArea()
        {
            if (!_touchAreaEnabled || ProgressiveLocker == null)
            {
                return;
            }

            ProgressiveLocker.TouchEvent -= OnLockerTouched;
            _touchAreaEnabled = false;
        }

        private ProgressiveLockState State
        {
            get { return _unlocked ? ProgressiveLockState.Unlocked : ProgressiveLockState.Locked; }
        }

        private bool IsUnlockedIn(int betRangeId)
        {
            // Missing settings count as unlocked. Otherwise the id must be at or above the
            // threshold: with threshold 2, ids 2 and 3 unlock and id 1 stays locked.
            return LockerSettings == null || betRangeId >= LockerSettings.UnlockBetRangeId;
        }

        private void OnLockerTouched(WidgetNode locker, AbstractTouchEvent e)
        {
            // Acts only on touch release, and only while locked.
            if (e is UpEvent && !_unlocked)
            {
                BetCalculator.ChangeTotalBetHigherOrEqualThen(GetMinTotalBetForUnlock());
            }
        }
    }
}
