/*
 * Plays the inherited background sound only for free spins. Initialization uses its own sequence
 * instead of the base one: create the sound, create the hold action, subscribe to free-spin
 * recovery and free-spin stop, then subscribe to the state machine. The sound restarts when the
 * game recovers into free spins and when the welcome popup closes. It ends before free spins stop,
 * or when an icon sound plays during free spins. OnDispose detaches both handlers after the base
 * teardown.
 */
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.SlotEventDispatcher;

namespace BRITEVEX.Machines.Slots.Components.Sounds
{
    public class OnlyFreeSpinsBackgroundSoundWithStatesComponent : FreeSpinsSoundWithStatesComponent
    {
        protected override void OnInitialize()
        {
            CreateBgSound();
            CreateHoldAction();
            SubscribeHoldActionOnFreeSpins();
            SubscribeToStateMachine();
        }

        protected override bool ShouldRestoreBackgroundSound()
        {
            // Also restores the sound on the spin just before free spins begin, when the free-spin
            // flag is not yet set.
            return GameEnvironment.SlotState.IsFreespins || CurrentResponse.Spin.NextSpinWillBeFirstFreeSpin;
        }

        protected override void PlayIconSound()
        {
            if (GameEnvironment.SlotState.IsFreespins)
            {
                EndBgSound();
            }
        }

        protected override void SubscribeHoldActionOnFreeSpins()
        {
            GameEnvironment.GameStateMachine.InitToFreeSpinRecovery.Triggered += OnInitToFreeSpinRecovery;
            GameEnvironment.SlotState.BeforeStopFreeSpins += OnBeforeStopFreeSpins;
        }

        protected override bool HandleEvent(global::Core.Controllers.Infra.Events.IEvent e)
        {
            if (SimpleEventWithId.IsSimpleEvent(e, "StartFreeSpinAfterClosedWelcomePopup"))
            {
                // Ended first so that RestoreBackgroundSound starts from a stopped sound.
                EndBgSound();
                RestoreBackgroundSound();
            }
            return base.HandleEvent(e);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
            GameEnvironment.GameStateMachine.InitToFreeSpinRecovery.Triggered -= OnInitToFreeSpinRecovery;
            GameEnvironment.SlotState.BeforeStopFreeSpins -= OnBeforeStopFreeSpins;
        }

        private void OnInitToFreeSpinRecovery(Evtero.Events.Event obj)
        {
            EndBgSound();
            StartBgSound();
        }

        private void OnBeforeStopFreeSpins(SpinResponseEx spinResponseEx)
        {
            EndBgSound();
        }
    }
}
