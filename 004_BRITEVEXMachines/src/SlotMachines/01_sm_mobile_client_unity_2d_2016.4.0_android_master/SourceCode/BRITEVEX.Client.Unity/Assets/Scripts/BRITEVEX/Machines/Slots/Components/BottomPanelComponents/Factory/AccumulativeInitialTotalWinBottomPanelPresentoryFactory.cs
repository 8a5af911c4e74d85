/*
 * Feature-bet facelift factory that changes only the total win presenter. It uses a manual balance
 * accumulative one that also takes the slot state and computes free spin wins with
 * FreeSpinWinAmountCalculator.CalculateWithInitialAmount.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    public class AccumulativeInitialTotalWinBottomPanelPresentoryFactory : FeatureBetFaceliftBottomPanelPresenteryFactory
    {
        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new ManualBalanceAccumulativeTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, GameEnvironment.SlotState).SetFreeSpinsWinAmountCalculator(FreeSpinWinAmountCalculator.CalculateWithInitialAmount);
        }
    }
}
