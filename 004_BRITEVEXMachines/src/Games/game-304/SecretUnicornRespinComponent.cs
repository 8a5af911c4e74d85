/*
 * Marks a respin chain by showing the unicorn and slot frame, switches the bottom panel around
 * respins and dispatches a spin event when a respin response arrives. State machine hooks are set
 * in OnInitialize, and the reel-stop hook lives between OnStart and OnStop. _respinIsActive is set
 * when a state is entered with a respin response and cleared when a non-respin stop hides the
 * unicorn.
 */
namespace BRITEVEX.Machines.Slots.Games.Game304 {
    using static BaseGame.ActionPlans;
    using BaseGame.StateMachine.Transitions;
    using Common.Respin;
    using Components;
    using Controllers.Events;
    using Machines.Networking.Model;
    using Evtero.Ext;
    using Evtero.Actions;
    using Evtero.Scene;
    using Evtero;
    using ReelsEngine.BaseGame;
    using FastString = Evtero.FastString;

    class SecretUnicornRespinComponent : SlotComponentBase {
        private const string UnicornName = "unicorn";
        private const string SlotFrameName = "stars_states";
        private const string WelcomeRespinSoundName = "welcome_respins";
        private const string UnicornVisibleState = "gold";
        private const string SlotFrameVisibleName = "show";
        private const string DefaultState = "default";
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private SceneObject _unicorn;
        private BaseSoundSceneObject _welcomeRespinSound;
        private SceneObject _slotFrame;
        private bool _respinIsActive;

        public SecretUnicornRespinComponent(MachinesEventAggregator machinesEventAggregator) {
            _machinesEventAggregator = machinesEventAggregator;
        }

        protected override void OnInitialize() {
            base.OnInitialize();
            _unicorn = GameEnvironment.RootScene.FindById<SceneObject>((FastString)UnicornName);
            _slotFrame = GameEnvironment.RootScene.FindById<SceneObject>((FastString)SlotFrameName);
            // Takes the first sound object under the welcome node; it is checked for null before
            // playing.
            _welcomeRespinSound = GameEnvironment.RootScene.FindById<SceneObject>((FastString)WelcomeRespinSoundName).FindByType<BaseSoundSceneObject>()[0];
            StateMachine.MakeRequest.ParamedEntering += (current, previous) => CheckRespinBottomPanelState(current);
            StateMachine.Stop.ParamedExited += CheckRespinFinished;
            StateMachine.RegularSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.FreeSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.GiftSpin.ParamedEntered += CheckBonusRespin;
            StateMachine.Idle.ParamedEntered += CheckBonusRespin;
            // Recovering into free spins, gift spins or idle, or ending free spins, restores the
            // respin visuals through CreateInitAction when the response is a respin.
            StateMachine.InitToFreeSpinRecovery.SetLazyAnimation(CreateInitAction);
            StateMachine.InitToGiftSpinRecovery.SetLazyAnimation(CreateInitAction);
            StateMachine.InitToIdle.SetLazyAnimation(CreateInitAction);
            StateMachine.EndFreeSpinToIdle.SetLazyAnimation(CreateInitAction);
        }

        protected override void OnStart() {
            base.OnStart();
            // Removed in OnStop so stopped reels no longer reach this component.
            GameEnvironment.ReelEngine.ReelStoped += OnReelStoped;
        }

        protected override void OnStop() {
            GameEnvironment.ReelEngine.ReelStoped -= OnReelStoped;
            base.OnStop();
        }

        private void OnReelStoped(int reel) {
            // Reacts only when reel 0 stops, and only on the first respin of a chain: current is a
            // respin and previous is absent or not one.
            if (reel != 0) {
                return;
            }
            var current = StateMachine.MakeRequest.CurrentResponse;
            var previous = StateMachine.MakeRequest.PreviousResponse;
            if (!current.IsRespin() || (previous != null && previous.IsRespin())) {
                return;
            }
            ShowUnicorn();
            if (_welcomeRespinSound != null) {
                _welcomeRespinSound.Play();
            }
        }

        private AbstractIntervalAction CreateInitAction() {
            var current = StateMachine.MakeRequest.CurrentResponse;
            if (!current.IsRespin()) {
                return new EmptyAction();
            }
            var actionPlanBuilder = GameEnvironment.GetActionPlanBuilder<SecretUnicornActionPlanBuilder>();
            // Disables the panel, restarts the sticked loops on restored sticky icons, shows the
            // unicorn and waits for its "gold" state to finish.
            return new SequenceAction(new FuncAction(() => DisablePanel(current)), actionPlanBuilder.RespinAnimator.BuildStaticAnimation(current.ViewReels, current.RestoredIconsIndexes), new FuncAction(ShowUnicorn), ActionPlans.Delay(_unicorn.FindStateDuration((FastString)UnicornVisibleState)));
        }

        private void CheckRespinFinished(SpinResponseEx current, SpinResponseEx previous) {
            // A stop that is still a respin keeps the bottom panel disabled; a non-respin stop
            // hides the unicorn only if a chain was active.
            if (current.IsRespin()) {
                _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
                return;
            }
            if (!_respinIsActive) {
                return;
            }
            _respinIsActive = false;
            HideUnicorn();
        }

        private void ShowUnicorn() {
            _unicorn.PostStateMachineEvent((FastString)UnicornVisibleState);
            _slotFrame.PostStateMachineEvent((FastString)SlotFrameVisibleName);
        }

        private void HideUnicorn() {
            _unicorn.PostStateMachineEvent((FastString)DefaultState);
            _slotFrame.PostStateMachineEvent((FastString)DefaultState);
        }

        /// <summary>
        /// Entering the request state with a respin response enables the bottom panel.
        /// </summary>
        private void CheckRespinBottomPanelState(SpinResponseEx current) {
            if (current.IsRespin()) {
                _machinesEventAggregator.EnableBottomPanel.OnNext(Unit.Nothing);
            }
        }

        private void DisablePanel(SpinResponseEx current) {
            if (current.IsRespin()) {
                _machinesEventAggregator.DisableBottomPanel.OnNext(Unit.Nothing);
            }
        }

        /// <summary>
        /// Entering a spin or idle state with a respin response marks the chain active and
        /// dispatches DoSpinEvent(true) through Parent.
        /// </summary>
        private void CheckBonusRespin(SpinResponseEx current, SpinResponseEx previous) {
            if (!current.IsRespin()) {
                return;
            }
            _respinIsActive = true;
            Parent.DispatchDivingEvent(new DoSpinEvent(true));
        }
    }
}
