/*
 * Ways multiplier facelift factory whose only change is the total win presenter. It uses the same
 * manual balance accumulative presenter and initial-amount free spin calculator as
 * AccumulativeInitialTotalWinBottomPanelPresentoryFactory.
 */
using ArtEngine;
using BRITEVEX.Machines.SlotEngine.ArtEngine.Core;
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Games.Common.ManualBalance;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    class AccumulativeWaysMultiplierFaceliftBottomPanelPresenterFactory : WaysMultiplierFaceliftBottomPanelPresenterFactory
    {
        /// <summary>
        /// The ways count passes unchanged to the ways multiplier base factory.
        /// </summary>
        public AccumulativeWaysMultiplierFaceliftBottomPanelPresenterFactory(int waysCount)
            : base(waysCount)
        {
        }

        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new ManualBalanceAccumulativeTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, GameEnvironment.SlotState).SetFreeSpinsWinAmountCalculator(FreeSpinWinAmountCalculator.CalculateWithInitialAmount);
        }
    }
}
