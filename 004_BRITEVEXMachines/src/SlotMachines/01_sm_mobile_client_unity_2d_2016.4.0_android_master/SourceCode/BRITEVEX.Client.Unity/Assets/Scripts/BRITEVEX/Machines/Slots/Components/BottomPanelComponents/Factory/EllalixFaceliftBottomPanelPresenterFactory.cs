/*
 * Custom-lines factory whose max bet presenter is TurnOnFeatureLinesDisableOnFsMaxBetPresenter
 * instead of the default one. The line count is forwarded, and -1 still means BetManager.MaxLines.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.UI.Panels.BottomPanelItems;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    class AnteBetWithFeatureLinesFaceliftBottomPanelPresenterFactory : CustomLinesTextFaceliftBottomPanelPresenterFactory
    {
        public AnteBetWithFeatureLinesFaceliftBottomPanelPresenterFactory(int winLinesCount = -1):base(winLinesCount)
        {
        }

        public override IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltip)
        {
            return new TurnOnFeatureLinesDisableOnFsMaxBetPresenter(ItemFactory, BottomPanel, tooltip, BottomPanelComponent, BetManager, PropertyProvider, BottomPanelSounds, MachinesEventAggregator);
        }
    }
}
