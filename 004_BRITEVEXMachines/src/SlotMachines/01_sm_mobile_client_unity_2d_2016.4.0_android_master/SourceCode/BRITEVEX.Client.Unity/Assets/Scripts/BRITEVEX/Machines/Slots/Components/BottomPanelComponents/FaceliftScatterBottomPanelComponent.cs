/*
 * Facelift bottom panel that disables its blocks while the scatter-to-free-spin transition runs
 * and restores them when the transition finishes. Through IBottomPanelTotalWinSettable, other code
 * can set the displayed total win directly.
 */
using Evtero;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using EventBus;
using Evtero.Events;
using BRITEVEX.Machines.SlotEngine;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents
{
    class FaceliftScatterBottomPanelComponent : FaceliftBottomPanelComponent, IBottomPanelTotalWinSettable
    {
        public FaceliftScatterBottomPanelComponent(Game game, BetManager betManager, UIFactory uiFactory, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, IEventBusPublisher eventBusPublisher, AutospinFeature autospinFeature, ICompositeTotalBet compositeTotalBet)
            : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator, eventBusPublisher, autospinFeature, compositeTotalBet)
        {
        }


        /// <summary>
        /// The handlers are attached after base initialization and detached in OnStop.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            StateMachine.ScatterToBeginFreeSpin.Triggered += ScatterToBeginFreeSpinOnTriggered;
            StateMachine.ScatterToBeginFreeSpin.Finished += ScatterToBeginFreeSpinOnFinished;
        }

        protected override void OnStop()
        {
            StateMachine.ScatterToBeginFreeSpin.Triggered -= ScatterToBeginFreeSpinOnTriggered;
            StateMachine.ScatterToBeginFreeSpin.Finished -= ScatterToBeginFreeSpinOnFinished;
            base.OnStop();
        }

        /// <summary>
        /// Forwards the amount to the total win presenter that the base component created.
        /// </summary>
        public void SetTotalWin(double winAmount)
        {
            ShowTotalWinInfo.SetTotalWin(winAmount);
        }

        /// <summary>
        /// Pairs with the Triggered handler: each restore follows the disable made when the
        /// transition started.
        /// </summary>
        private void ScatterToBeginFreeSpinOnFinished()
        {
            RestoreBlocks();
        }

        private void ScatterToBeginFreeSpinOnTriggered(Event e)
        {
            DisableBlocks();
        }
    }
}
