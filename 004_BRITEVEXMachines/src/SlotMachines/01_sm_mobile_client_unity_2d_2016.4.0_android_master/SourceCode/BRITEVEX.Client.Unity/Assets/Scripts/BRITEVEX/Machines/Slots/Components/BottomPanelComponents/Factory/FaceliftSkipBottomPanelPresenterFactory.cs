/*
 * Factory for the skip bottom panel component. It replaces the max bet presenter with
 * MaxBetSkipPresenter, the type that component casts to, and the total win presenter with
 * ShowRespinTotalWinInfoPresenter.
 */
using Evtero;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class FaceliftSkipBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // Driven by Game.FramePulse rather than the panel's FramePulse, which the default
            // factory uses.
            return new ShowRespinTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, Game.FramePulse, BetManager);
        }

        public override IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltip)
        {
            return new MaxBetSkipPresenter(ItemFactory, BottomPanel, tooltip, BottomPanelComponent, BetManager, PropertyProvider, BottomPanelSounds, MachinesEventAggregator);
        }
    }
}
