/*
 * Shows spin-count popups when the state machine enters gift-spin and free-spin states, and
 * resumes it only after they finish. On BeginGiftSpins it shows the end-of-free-spins popup for
 * the current response. It then adds that response's FreeSpinsAmount to the session balance and
 * shows the gift-spins popup. FreeSpinRecovery may show the free-spins count, and GiftSpinRecovery
 * resumes at once with no popup.
 */
using System;
using System.Threading.Tasks;
using Evtero.Ext;
using Evtero.States;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game38
{
    internal class SpinUpGiftSpinsPopupComponent : SlotComponentBase
    {
        private readonly MachinesUIFactory _uiFactory;
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly GameSession _gameSession;
        private readonly SpinUpEndFreeSpinsPopupComponent _endFreespinPopup;

        public SpinUpGiftSpinsPopupComponent(MachinesUIFactory uiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, SpinUpEndFreeSpinsPopupComponent endFreespinPopup)
        {
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _gameSession = gameSession;
            _endFreespinPopup = endFreespinPopup;
        }

        protected override void OnStart()
        {
            StateMachine.BeginGiftSpins.ParamedEntered += OnBeginGiftSpins;
            StateMachine.FreeSpinRecovery.ParamedEntered += OnFreeSpinRecovery;
            // Resume is attached directly, so entering GiftSpinRecovery shows nothing and
            // continues immediately.
            StateMachine.GiftSpinRecovery.Entered += StateMachine.Resume;
        }

        protected override void OnStop()
        {
            StateMachine.BeginGiftSpins.ParamedEntered -= OnBeginGiftSpins;
            StateMachine.FreeSpinRecovery.ParamedEntered -= OnFreeSpinRecovery;
            StateMachine.GiftSpinRecovery.Entered -= StateMachine.Resume;
        }

        /// <summary>
        /// Async void because it is an event handler; Resume runs only after the awaited popup task
        /// completes.
        /// </summary>
        protected virtual async void OnFreeSpinRecovery(SpinResponseEx current, SpinResponseEx previous)
        {
            // Shows the non-gift free spins left. Example: 10 free spins with 3 gift spins shows
            // 7. If there are no gift spins, or gift spins cover the whole count, no popup is
            // shown.
            if (current.FreeSpins.Count > current.GiftFreeSpins && current.GiftFreeSpins > 0)
            {
                await ShowFreeSpinsLeftPopup(current.FreeSpins.Count - current.GiftFreeSpins);
            }
            StateMachine.Resume();
        }

        protected virtual async void OnBeginGiftSpins(SpinResponseEx current, SpinResponseEx previous)
        {
            // The count comes from the response that entered the state, not from
            // MakeRequest.CurrentResponse.
            await ShowGiftSpinsLeftPopup(current.GiftFreeSpins);
            StateMachine.Resume();
        }

        protected virtual async Task ShowFreeSpinsLeftPopup(int count)
        {
            SetViewContext(GameViewContext);

            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<SpinUpGiftSpinsPopup>(ResourceManager).WithFreeSpinsCount(count));
        }

        protected virtual async Task ShowGiftSpinsLeftPopup(int count)
        {
            SetViewContext(GameViewContext);

            // Awaited first, so the balance change and the gift popup happen only after this
            // popup's task completes.
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _endFreespinPopup.CreateEndFreespinPopup(StateMachine.MakeRequest.CurrentResponse));

            // Credits the free-spins amount to the session balance between the two popups, once
            // per entry into BeginGiftSpins.
            _gameSession.Balance += StateMachine.MakeRequest.CurrentResponse.FreeSpinsAmount;
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<SpinUpGiftSpinsPopup>(ResourceManager).WithGiftSpinsCount(count));
        }
    }
}
