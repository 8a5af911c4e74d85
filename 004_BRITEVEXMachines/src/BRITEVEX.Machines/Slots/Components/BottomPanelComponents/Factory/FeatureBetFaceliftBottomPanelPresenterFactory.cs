/*
 * A facelift bottom-panel factory that replaces three defaults. It uses the free-spin-aware
 * total-win presenter and the feature-bet versions of the max-bet tooltip and the total-bet
 * display.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.FeatureBet;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    public class FeatureBetFaceliftBottomPanelPresenteryFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // Both optional flags keep their false defaults, so the total win is not reset when
            // free spins start and zero resets during free spins are not suppressed.
            return new AliceReturnShowTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, BottomPanelComponent.StateMachine, GameEnvironment.SlotState);
        }

        public override MaxBetTooltipBlock CreateMaxBetTooltipBlock()
        {
            // The tooltip and the total-bet presenter both read the same CompositeTotalBet from
            // the bottom-panel component.
            return new FeatureBetMaxBetTooltipBlock(Game, BottomPanelComponent.GetMaxBetTooltip(), BetManager, BottomPanelComponent.CompositeTotalBet);
        }

        public override IBottomPanelInfoPresenter CreateShowTotalBetInfoPresenter()
        {
            return new FeatureBetTotalBetInfoPresenter(BottomPanel, BetManager, BottomPanelComponent.CompositeTotalBet);
        }
    }
}
