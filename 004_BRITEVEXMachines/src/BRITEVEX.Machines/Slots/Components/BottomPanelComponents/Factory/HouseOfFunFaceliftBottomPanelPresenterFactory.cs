/*
 * A facelift bottom-panel factory that only swaps in the free-spin-aware total-win presenter, with
 * both of its optional flags left false.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class HouseOfFunFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
				public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new AliceReturnShowTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, BottomPanelComponent.StateMachine, GameEnvironment.SlotState);
        }
    }
}
