/*
 * Shows the end-of-free-spins popup when the state machine enters EndOfFreeSpins. It subscribes in
 * OnStart and unsubscribes in OnStop. The handler shows the popup in the game view context,
 * disables the bottom panel and resumes the state machine. It then shows the mega win popup in the
 * global context, re-enables the bottom panel and dispatches a completion event to the parent.
 * Subclasses can replace the popup, resume and mega win steps.
 */
using System.Threading.Tasks;
using Evtero;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;

namespace BRITEVEX.Machines.Slots.Components.PopupsComponents.V3
{
    public class EndFreespinPopupComponent : SlotComponentBase
    {
        protected readonly IOverlayFactory LoadingOverlayFactory;
        protected readonly MachinesEventAggregator MachinesEventAggregator;
        protected readonly MegaWinPopupComponent MegaWinComponent;

        public EndFreespinPopupComponent(EndFreespinPopupComponentHolder componentHolder)
        {
            LoadingOverlayFactory = componentHolder.LoadingOverlayFactory;
            MachinesEventAggregator = componentHolder.MachinesEventAggregator;
            MegaWinComponent = componentHolder.MegaWinComponent;
        }

        protected override void OnStart()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered += OnEndOfFreeSpinsEntered;
        }

        protected override void OnStop()
        {
            StateMachine.EndOfFreeSpins.ParamedEntered -= OnEndOfFreeSpinsEntered;
        }

        protected virtual async void OnEndOfFreeSpinsEntered(SpinResponseEx current, SpinResponseEx previous)
        {
            // No free spins were played, so there is no popup. The state machine resumes, and the
            // bottom panel is left untouched.
            if (current.TotalFreeSpins == 0)
            {
                ResumeStateMachine();
                return;
            }

            SetViewContext(GameViewContext);

            await this.CreateAndShowPopup(LoadingOverlayFactory, () => CreatePopup(current));

            // The bottom panel is disabled only after the popup closes, and it stays disabled
            // until FinishAfterPopup re-enables it on either path.
            MachinesEventAggregator.DisableBottomPanel.Raise();
            ResumeStateMachine();

            await FinishAfterPopup(current);
        }

        /// <summary>
        /// If the component was stopped in the meantime, the panel is still re-enabled, but the
        /// mega win popup and the completion event are skipped.
        /// </summary>
        protected async Task FinishAfterPopup(SpinResponseEx current)
        {
            if (StopToken.IsCancellationRequested)
            {
                MachinesEventAggregator.EnableBottomPanel.Raise();
                return;
            }

            await ShowMegaWinPopup(current, GlobalViewContext);
            MachinesEventAggregator.EnableBottomPanel.Raise();
            NotifyEndFreeSpinsPopupShown();
        }

        protected virtual void ResumeStateMachine()
        {
            StateMachine.Resume();
        }

        /// <summary>
        /// Shows FreeSpinsAmount as the total win and TotalFreeSpins as the spin count.
        /// </summary>
        protected virtual PopupV3<Unit> CreatePopup(SpinResponseEx current)
        {
            return MachinesUIFactory.CreateAndInitialize<BRITEVEX.Machines.UI.Popups.V3.EndFreeSpinPopup>()
                .WithTotalWin(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins);
        }

        /// <summary>
        /// Uses the free spins amount together with the response's win type, not the win of the
        /// last spin.
        /// </summary>
        protected virtual Task ShowMegaWinPopup(SpinResponseEx response, SYDENOR.Common.UI.IViewContext viewContext)
        {
            return MegaWinComponent.ShowPopup(response.WinType, response.FreeSpinsAmount, false, viewContext);
        }

        /// <summary>
        /// Reached only when the component was not stopped, after the mega win popup has finished.
        /// </summary>
        protected void NotifyEndFreeSpinsPopupShown()
        {
            Parent.DispatchDivingEvent(EndFreeSpinPopupCompleteEvent.Default);
        }
    }
}
