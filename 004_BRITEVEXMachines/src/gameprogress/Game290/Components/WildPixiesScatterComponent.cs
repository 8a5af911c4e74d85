/*
 * Handles entry into the scatter state by showing a pixie-choice popup and sending the chosen
 * index to the scatter minigame requestor. If a reply comes back, the current spin response
 * becomes the start of free spins. The handler is attached in OnStart and detached in OnStop. If
 * the popup does not complete, BackToArenaEvent bubbles up instead. On a reply, the free-spin
 * count, flags and multiplier are written into the response, the state machine resumes, and the
 * free-spin and spin events follow.
 */
using BRITEVEX.Machines.Networking.Model;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.UI;
using SYDENOR.Common.Constant;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game290
{
    internal class WildPixiesScatterComponent : SlotComponentBase
    {
        private readonly IOverlayFactory _loadingOverlayFactory;
        private readonly MachinesUIFactory _uiFactory;
        private readonly ScatterMinigameRequestorComponent _minigameRequestorComponent;

        public WildPixiesScatterComponent(
            IOverlayFactory loadingOverlayFactory,
            ScatterMinigameRequestorComponent minigameRequestorComponent,
            MachinesUIFactory uiFactory)
        {
            _loadingOverlayFactory = loadingOverlayFactory;
            _uiFactory = uiFactory;
            _minigameRequestorComponent = minigameRequestorComponent;
        }

        protected override void OnStart()
        {
            StateMachine.Scatter.ParamedEntered += ScatterParamedEntered;
        }

        protected override void OnStop()
        {
            StateMachine.Scatter.ParamedEntered -= ScatterParamedEntered;
        }

        private void ScatterParamedEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowPopup(current);
        }

        /// <summary>
        /// async void: ScatterParamedEntered returns at the first await and does not wait for the
        /// popup or the request.
        /// </summary>
        private async void ShowPopup(SpinResponseEx current)
        {
            SetViewContext(GameViewContext);
            var result = await this.CreateAndShowPopup(_loadingOverlayFactory, PopupFactory);
            if (!result.IsCompleted) { DispatchBubblingEvent(BackToArenaEvent.Default); return; }

            // result.Result is the popup's int result, the index of the pixie button that was
            // clicked.
            var response = await _minigameRequestorComponent.DoRequest(result.Result);
            // With a null response nothing further is done here.
            if (response != null) {
                current.FreeSpins.Count = response.TotalFreeSpinCount;
                current.FreeSpins.IsGift = false;
                current.FreeSpins.IsBegin = true;
                current.FreeSpinsMultiplier = response.WinFreeSpinsMultiplier;
                // The response is filled in before Resume, so whatever runs on resuming reads the
                // new free-spin values.
                StateMachine.Resume();
                Parent.DispatchBubblingEvent(new OnFreeSpinEvent(response.WinFreeSpinsCount));
                Parent.DispatchDivingEvent(new DoSpinEvent(true));
            }
        }

        private Popup<int> PopupFactory()
        {
            return _uiFactory.CreateAndInitialize<WildPixiesScatterFreeSpinPopup>(ResourceManager);
        }
    }
}
