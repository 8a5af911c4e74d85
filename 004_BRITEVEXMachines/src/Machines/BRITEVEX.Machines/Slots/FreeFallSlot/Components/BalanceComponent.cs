/*
 * Credits the win amount to the balance when a free-fall game moves from a regular, free or gift
 * spin into a respin. The response credited by the two-argument AddBalance is remembered, so a
 * respin transition for that same response adds nothing. The transition handlers are attached in
 * OnStart and removed in OnStop.
 */
using Evtero;
using Evtero.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.FreeFallSlot.Components
{
    internal class BalanceComponent : Slots.Components.BalanceComponent
    {
        private FreeFallGameStateMachine<SpinResponseEx> _jsm;

        private SpinResponseEx _lastAddedResponse;

        public BalanceComponent(GameSession gameSession,
            BetManager betManager,
            UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory)
            : base(gameSession, betManager, uiFactory, loadingOverlayFactory)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The cast requires a FreeFallGameStateMachine<SpinResponseEx>. OnStart and OnStop use
            // _jsm without a null check.
            _jsm = StateMachine as FreeFallGameStateMachine<SpinResponseEx>;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _jsm.RegularSpinToRespin.Triggered += OnRespinTriggered;
            _jsm.FreeSpinToRespin.Triggered += OnRespinTriggered;
            _jsm.GiftSpinToRespin.Triggered += OnRespinTriggered;
        }

        private void OnRespinTriggered(Event @event)
        {
            var r = GameEnvironment.GameStateMachine.MakeRequest.CurrentResponse;

            // Compares by reference with the response recorded in the override below, so each
            // response is credited here at most once.
            if (r != _lastAddedResponse)
            {
                AddBalance(r.WinAmount);
            }
        }

        protected override void AddBalance(SpinResponseEx current, SpinResponseEx previous)
        {
            base.AddBalance(current, previous);
            _lastAddedResponse = current;
        }

        protected override void OnStop()
        {
            base.OnStop();
            _jsm.RegularSpinToRespin.Triggered -= OnRespinTriggered;
            _jsm.FreeSpinToRespin.Triggered -= OnRespinTriggered;
            _jsm.GiftSpinToRespin.Triggered -= OnRespinTriggered;
        }
    }
}
