/*
 * Bottom panel that behaves like the default one except for the total-win display, which it
 * replaces with MagicTrixieTotalWinInfoBlock. The constructor only forwards its dependencies to
 * the base.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game320
{
    internal class MagicTrixieBottomPanelComponent : DefaultBottomPanelComponent
    {
        public MagicTrixieBottomPanelComponent(
            Game game,
            BetManager betManager,
            ResourceManager resourceManager,
            UIFactory uiFactory,
            MachinesUIFactory machinesUIFactory,
            IOverlayFactory loadingOverlayFactory,
            GameSession gameSession,
            MachinesEventAggregator machinesEventAggregator,
            AutospinFeature autospinFeature)
            : base(game,
                betManager,
                resourceManager,
                uiFactory,
                machinesUIFactory,
                loadingOverlayFactory,
                gameSession,
                machinesEventAggregator,
                autospinFeature)
        {
        }

        /// <summary>
        /// Overrides the base factory hook. The block is given the panel, this component, the
        /// panel's FramePulse and the inherited bet manager, so it can read bets and pulse the
        /// panel frame.
        /// </summary>
        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new MagicTrixieTotalWinInfoBlock(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }
    }
}
