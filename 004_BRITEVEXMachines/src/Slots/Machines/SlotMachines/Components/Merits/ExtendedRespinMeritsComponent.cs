/*
 * Extends the merits button handling to respins. Recovering into respins initializes the merits
 * components and disables the button, beginning respins disables it, and returning from respins to
 * idle enables it again. The game state machine must be an
 * ExtendedRespinGameStateMachine<SpinResponseEx>, otherwise the cast in OnInitialize throws.
 */
using EventBus;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.GameStateMachine.Respin;
using Evtero.Events;
using Evtero.Fsm;
using Evtero.Scene.V3.Widgets;
using BRITEVEX.EventBusExtensions.Params.Merits;
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Slots.Components.Merits
{
    public class ExtendedRespinMeritsComponent : MeritsComponent
    {
        private ExtendedRespinGameStateMachine<SpinResponseEx> _respinStateMachine;

        public ExtendedRespinMeritsComponent(IEventBusPublisher publisher, IEventBusSubscriber eventBusSubscriber) : base(publisher, eventBusSubscriber)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The base subscriptions are set up first. The cast result is kept so OnDispose can
            // detach the same three handlers before the base cleanup runs.
            _respinStateMachine = (ExtendedRespinGameStateMachine<SpinResponseEx>)GameEnvironment.GameStateMachine;
            _respinStateMachine.InitToRespinsRecovery.Triggered += OnInitToRespinsRecovery;
            _respinStateMachine.EndRespinsToIdle.Triggered += OnEndRespinsToIdle;
            _respinStateMachine.BeginRespins.Entered += OnBeginRespins;
        }

        protected override void OnDispose()
        {
            _respinStateMachine.InitToRespinsRecovery.Triggered -= OnInitToRespinsRecovery;
            _respinStateMachine.EndRespinsToIdle.Triggered -= OnEndRespinsToIdle;
            _respinStateMachine.BeginRespins.Entered -= OnBeginRespins;

            base.OnDispose();
        }

        private void OnInitToRespinsRecovery(Event obj)
        {
            OnInitTriggered(obj);
            DisableButton();
        }

        private void OnEndRespinsToIdle(Event obj)
        {
            EnableButton();
        }

        private void OnBeginRespins()
        {
            DisableButton();
        }
    }
}
