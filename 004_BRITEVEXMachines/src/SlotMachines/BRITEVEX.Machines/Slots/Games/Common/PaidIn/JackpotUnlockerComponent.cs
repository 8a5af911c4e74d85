/*
 * Locks or unlocks a jackpot feature by comparing the bet range index with a configured threshold.
 * It drives the unlock button through named state-machine states and plays optional lock and
 * unlock sounds. On lock and unlock it raises tooltip events, and on lock it also raises a
 * "DeactivetedJackpotEvent". Configuration must be assigned before OnInitialize, which resolves
 * the button and sound nodes from the root scene. OnStart wires the button touch, spin, autospin
 * and free-spin transitions, and OnStop removes them. FeatureLockedFlag is shared with subclasses
 * and decides whether a tap raises the bet. The button is disabled during spins and re-enabled
 * only after a plain manual spin with no bonus.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.JackpotUnlocker
{
    using AnimationActions.StateMachine;

    using Linq.Extras;

    using BRITEVEX.Machines.Slots.Components;
    using BRITEVEX.Machines.Slots.Games.Common.Actions;
    using BRITEVEX.Machines.Slots.Games.Common.AnimationPlayer;
    using BRITEVEX.Machines.Slots.Games.Common.BetRanges.Contracts;
    using Networking.Model;
    using Evtero.Scene.V3.Widgets;
    using BRITEVEX.Machines.Slots.Components.Tooltips.Implementations.Events;
    using BRITEVEX.Machines.Slots.Components.Tooltips.Types;
    using BRITEVEX.SlotEventDispatcher;
    using BRITEVEX.SlotEventDispatcher.EventData;

    using Evtero.Events;
    using Evtero.Scene.V3;

    using Core.Controllers.Infra.Events;

    using BRITEVEX.Machines.Slots.Games.Common.Commands;

    using global::ReelsEngine.BaseGame;

    public class JackpotUnlockerComponent : SlotComponentBase
    {
        /// <summary>
        /// Public and set from outside. OnInitialize throws if it is still null.
        /// </summary>
        public JackpotUnlockerComponentConfigurationDto Configuration;

        protected readonly BetCalculator BetCalculator;
        protected readonly IBetRange BetRangeComponent;

        /// <summary>
        /// Jackpot button is locking.
        /// </summary>
        protected bool FeatureLockedFlag;

        /// <summary>
        /// Tapping this button while the feature is locked raises the total bet. Its Disabled flag
        /// follows FeatureLockedFlag and the spin state.
        /// </summary>
        protected WidgetNode UnlockButton;

        private readonly AnimationPlayerComponent _animationPlayerComponent;

        /// <summary>
        /// These stay null when the matching sound id is empty, and are then never played.
        /// </summary>
        private ControlNode _unlockerSound;
        private ControlNode _lockerSound;

        /// <summary>
        /// True from spin start until stop. Touches are ignored while it is set, so the bet is not
        /// changed mid-spin.
        /// </summary>
        private bool _processingSpin;

        public JackpotUnlockerComponent(
                AnimationPlayerComponent animationPlayerComponent,
                BetCalculator betCalculator,
                IBetRange betRangeComponent)
        {
            _animationPlayerComponent = animationPlayerComponent;
            BetCalculator = betCalculator;
            BetRangeComponent = betRangeComponent;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            if (Configuration == null)
            {
                throw new System.NullReferenceException($"{nameof(Configuration)} cannot be null");
            }

            UnlockButton = GameEnvironment.RootScene.BfSearch<WidgetNode>(Configuration.UnlockJackpotButtonId);

            // Sounds are optional, but a configured id that finds no node fails initialization
            // instead of failing later during playback.
            if (!string.IsNullOrEmpty(Configuration.UnlockerSoundId))
            {
                _unlockerSound = GameEnvironment.RootScene.BfSearch<ControlNode>(Configuration.UnlockerSoundId);

                if (_unlockerSound == null)
                {
                    throw new System.ArgumentException(Configuration.UnlockerSoundId + " can't be null");
                }
            }

            if (!string.IsNullOrEmpty(Configuration.LockerSoundId))
            {
                _lockerSound = GameEnvironment.RootScene.BfSearch<ControlNode>(Configuration.LockerSoundId);

                if (_lockerSound == null)
                {
                    throw new System.ArgumentException(Configuration.LockerSoundId + " can't be null");
                }
            }
        }

        protected override void OnStart()
        {
            base.OnStart();

            UnlockButton.TouchEvent += ProgressiveUnlockButtonOnTouchEvent;

            // Regular requests and autospin start both count as spin start. Entering the Stop
            // state and autospin stop both count as spin end.
            StateMachine.BeginMakeRequest.Entering += StartSpin;

            StateMachine.Stop.Entered += StopSpin;

            GameEnvironment.SlotState.StartAutospins += StartSpin;
            GameEnvironment.SlotState.StopAutospins += StopSpin;

            // Free spins starting fresh and free spins resumed through recovery both run
            // OnStartFreeSpins.
            StateMachine.BeginFreeSpins.Entered += OnStartFreeSpins; // begin Fs
            StateMachine.FreeSpinRecovery.Entering += OnStartFreeSpins; // recovery
            StateMachine.EndOfFreeSpins.Exited += OnStopFreeSpins; // endo
        }

        protected override void OnStop()
        {
            UnlockButton.TouchEvent -= ProgressiveUnlockButtonOnTouchEvent;

            StateMachine.BeginMakeRequest.Entering -= StartSpin;

            StateMachine.Stop.Entered -= StopSpin;

            GameEnvironment.SlotState.StartAutospins -= StartSpin;
            GameEnvironment.SlotState.StopAutospins -= StopSpin;

            StateMachine.BeginFreeSpins.Entered -= OnStartFreeSpins; // begin Fs
            StateMachine.FreeSpinRecovery.Entering -= OnStartFreeSpins; // recovery
            StateMachine.EndOfFreeSpins.Exited -= OnStopFreeSpins; // endo
            base.OnStop();
        }

        protected override bool HandleEvent(IEvent e)
        {
            // The initial update uses the current bet range with isChangedBetRange false, so no
            // sound plays at start. The event is not consumed.
            if (SimpleEventWithId.IsSimpleEvent(e, "AddInitAnimationsEvent"))
            {
                UpdateButton(
                    false,
                    BetRangeComponent.CurrentBetRangeId,
                    Configuration.EnableButtonOnInitAndStopFreeSpinState,
                    Configuration.DisableButtonOnInitAndStopFreeSpinState);
                return false;
            }

            IntEventData data;
            // On a bet range change, the new index comes from the event data. The changed-state
            // names are used and sounds may play.
            if (SimpleEventWithId.TryGetSimpleEventData(e, "BetRangeSelectedIndexChangedEvent", out data))
            {
                UpdateButton(
                    true,
                    data.Value,
                    Configuration.EnableButtonOnBetRangeChangedState,
                    Configuration.DisableButtonOnBetRangeChangedState);
                return false;
            }

            return base.HandleEvent(e);
        }

        protected virtual double GetMinTotalBet()
        {
            // By default, the unlock threshold bet is the largest minimum total bet from the
            // start-game config triggers. Subclasses can supply another value.
            return StartGameResponse.ConfigTriggers.GetMinTotalBetCollection().MaxMinTotalBet;
        }

        protected virtual void ChangeTotalBetHigherOrEqual()
        {
            // Raises the total bet to at least the threshold; it is called only from a touch on
            // the locked button.
            BetCalculator.ChangeTotalBetHigherOrEqualThen(GetMinTotalBet());
        }

        /// <summary>
        /// Locks the feature: it sets the given state and the flag, hides the activated-jackpot
        /// tooltip and announces deactivation. The unlocker sound plays only when a bet range
        /// change caused this.
        /// </summary>
        protected void SetDisableFeature(string disableState, bool isChangedBetRange)
        {
            SetButtonState(disableState);
            FeatureLockedFlag = true;

            GameEnvironment.SlotEventDispatcher.Dispatch(
                new TooltipTriggerEvent(
                    "TooltipHideActivetedJackpotEvent",
                    new TooltipDto()));

            GameEnvironment.SlotEventDispatcher.Dispatch(
                new SimpleEventWithId(
                    "DeactivetedJackpotEvent"));

            if (isChangedBetRange && !string.IsNullOrEmpty(Configuration.UnlockerSoundId))
            {
                PlaySound(_unlockerSound);
            }
        }

        /// <summary>
        /// Unlocks the feature: it sets the given state, clears the flag and shows the
        /// activated-jackpot tooltip. The locker sound plays only on a bet range change.
        /// </summary>
        protected void SetEnableFeature(string enableState, bool isChangedBetRange)
        {
            SetButtonState(enableState);
            FeatureLockedFlag = false;

            GameEnvironment.SlotEventDispatcher.Dispatch(
                new TooltipTriggerEvent(
                    "TooltipShowActivetedJackpotEvent",
                    new TooltipDto()));

            if (isChangedBetRange && !string.IsNullOrEmpty(Configuration.LockerSoundId))
            {
                PlaySound(_lockerSound);
            }
        }

        protected void ChangeBtnDisableState()
        {
            // The button is enabled only while locked, since its one job is to raise the bet to
            // the unlock level.
            UnlockButton.Disabled = !FeatureLockedFlag;
        }

        protected virtual void OnStartFreeSpins()
        {
            // Runs when the feature is locked and ChangeButtonStateOnFreeSpin is set, or whenever
            // a "less" state is configured. It uses the "less" state if one is set, and otherwise
            // the init disable state.
            if ((FeatureLockedFlag && Configuration.ChangeButtonStateOnFreeSpin)
                || !Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty())
            {
                var stateName = Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty()
                                    ? Configuration.DisableButtonOnInitAndStopFreeSpinState
                                    : Configuration.BetRangeLessForUnlockDuringFreeSpins;

                if (!Configuration.BetRangeSufficientForUnlockDuringFreeSpins.IsNullOrEmpty())
                {
                    // With a "sufficient" state configured and a threshold of 3, index 1 shows
                    // that state, while index 3 returns with no change.
                    if (BetRangeComponent.CurrentBetRangeId < Configuration.MinBetRangeIdForUnlockedJackpot)
                    {
                        stateName = Configuration.BetRangeSufficientForUnlockDuringFreeSpins;
                    }
                    else
                    {
                        return;
                    }
                }

                SetButtonState(stateName);
            }
        }

        protected virtual void OnStopFreeSpins()
        {
            // The button is re-enabled before the state check, so it ends free spins enabled even
            // when no state change follows.
            UnlockButton.Disabled = false;

            if ((FeatureLockedFlag && Configuration.ChangeButtonStateOnFreeSpin)
                || !Configuration.BetRangeLessForUnlockDuringFreeSpins.IsNullOrEmpty())
            {
                // Below the threshold the enable-named state is set, and at or above it the
                // disable-named one. This matches the names UpdateButton passes to
                // SetDisableFeature and SetEnableFeature.
                SetButtonState(BetRangeComponent.CurrentBetRangeId < Configuration.MinBetRangeIdForUnlockedJackpot
                       ? Configuration.EnableButtonOnInitAndStopFreeSpinState
                       : Configuration.DisableButtonOnInitAndStopFreeSpinState);
            }
        }

        private void StartSpin()
        {
            _processingSpin = true;
            // The button stays disabled for the whole spin or autospin session.
            UnlockButton.Disabled = true;
        }

        private void StopSpin()
        {
            _processingSpin = false;
            // Re-enables the button only after a regular manual spin without a bonus; otherwise it
            // stays disabled.
            if (CheckFreeSpinsAndAutoSpins() && !CurrentResponse.Bonus)
            {
                UnlockButton.Disabled = false;
            }
        }

        private bool CheckFreeSpinsAndAutoSpins()
        {
            // All three must hold: the next spin is regular, the last round was not free spins,
            // and autospins are off.
            return CurrentResponse.Spin.NextSpinWillBeRegular && !CurrentResponse.Spin.WasFreeSpinsLastRound
                   && !GameEnvironment.SlotState.IsAutospins;
        }

        private void UpdateButton(
                bool isChangedBetRange,
                int betRangeIndex,
                string enabledButtonState,
                string disabledButtonState)
        {
            // Changes happen only when the threshold is crossed. With a threshold of 3, index 2 on
            // an unlocked feature locks it, and index 4 on a locked feature unlocks it. Index 2
            // while locked or index 4 while unlocked only refreshes the button's Disabled flag.
            if (betRangeIndex < Configuration.MinBetRangeIdForUnlockedJackpot && !FeatureLockedFlag)
            {
                SetDisableFeature(enabledButtonState, isChangedBetRange);
            }
            else if (betRangeIndex >= Configuration.MinBetRangeIdForUnlockedJackpot && FeatureLockedFlag)
            {
                SetEnableFeature(disabledButtonState, isChangedBetRange);
            }

            ChangeBtnDisableState();
        }

        protected void SetButtonState(string state)
        {
            // A null or empty state name is skipped, so any configured state may be left blank.
            if (string.IsNullOrEmpty(state))
            {
                return;
            }

            // The state change runs in a temporary channel, and the lambda reads the button's
            // state machine only when the action runs.
            _animationPlayerComponent.AnimationPlayer.PlayInTemporaryChannel(
                new ChangeStateAction(
                    state,
                    () => UnlockButton.StateMachine));
        }

        private void PlaySound(ControlNode sound)
        {
            // The sound node is driven through its state machine, using "play" and "default" as
            // the two state arguments.
            _animationPlayerComponent.AnimationPlayer.PlayInTemporaryChannel(
                new PlaySoundViaStatesAction("play", "default", () => sound));
        }

        private void ProgressiveUnlockButtonOnTouchEvent(AbstractNode sceneObject, AbstractTouchEvent abstractTouchEvent)
        {
            // Only a release (UpEvent) counts, and only while the feature is locked and no spin is
            // in progress.
            if (abstractTouchEvent is UpEvent && FeatureLockedFlag && !_processingSpin)
            {
                ChangeTotalBetHigherOrEqual();
            }
        }
    }
}
