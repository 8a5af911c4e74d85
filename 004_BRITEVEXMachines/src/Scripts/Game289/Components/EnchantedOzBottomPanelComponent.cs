/*
 * Customises the default bottom panel for this game by swapping in an
 * EnchantedOzShowTotalWinInfoBlock as the total-win presenter. It keeps that presenter's total in
 * step with WinAmountEvent messages. GetTotalWinInfoBlock exposes the presenter, so other
 * components can reach the same instance that HandleEvent updates.
 */
using Evtero;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using Autofac;
using Evtero.Actions;
using Evtero.Ext;
using Evtero.States;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;

namespace BRITEVEX.Machines.Slots.Games.Game289 {
    class EnchantedOzBottomPanelComponent : DefaultBottomPanelComponent {
        public EnchantedOzBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, BRITEVEX.Shared.UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, BRITEVEX.Shared.Common.Model.GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : 
			base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature) {
        }

        /// <summary>
        /// The block gets the bottom panel, this component, the panel's FramePulse and the bet
        /// manager. It is returned wherever the base class asks for a total-win presenter.
        /// </summary>
        protected override BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter() {
            return new EnchantedOzShowTotalWinInfoBlock(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }

        /// <summary>
        /// Only WinAmountEvent is acted on, and every other event type passes through without
        /// effect. The event's WinAmount replaces the presenter's total.
        /// </summary>
        protected override bool HandleEvent(IEvent e) {
            var balance = e as WinAmountEvent;
            if (balance != null) {
                _showTotalWinInfo.SetTotalWin(balance.WinAmount);
            }

            // The method returns false in every case, including after it has handled a
            // WinAmountEvent.
            return false;
        }

        /// <summary>
        /// This returns the _showTotalWinInfo field, which is the presenter that HandleEvent writes
        /// totals into.
        /// </summary>
        internal virtual BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.ShowTotalWinInfoPresenter GetTotalWinInfoBlock() {
            return _showTotalWinInfo;
        }
    }
}
