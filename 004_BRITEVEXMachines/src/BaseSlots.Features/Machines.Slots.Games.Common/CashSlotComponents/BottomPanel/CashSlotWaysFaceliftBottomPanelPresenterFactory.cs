/*
 * Ways variant of the cash-slot presenter factory: a multiplier presenter replaces the bet
 * changer, and the welcome text shows the ways count through the ways-count text resource.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{
    internal class CashSlotWaysFaceliftBottomPanelPresenterFactory : CashSlotFaceliftBottomPanelPresenterFactory
    {
        /// <summary>
        /// Number of ways shown in the welcome text.
        /// </summary>
        private readonly int _waysCount;

        public CashSlotWaysFaceliftBottomPanelPresenterFactory(int waysCount, string[] featureIdsForMaxBetPresenter, string[] featureIdsForSpinStopPresenter) : base(featureIdsForMaxBetPresenter, featureIdsForSpinStopPresenter)
        {
            _waysCount = waysCount;
        }

        public override IBottomPanelButtonsPresenter CreateChangingBetPresenter()
        {
            return new ChangingMultiplierPresenter(ItemFactory, BottomPanel, BetManager, BottomPanelSounds);
        }

        public override IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            return new WelcomeTextInTotalWinPresenter(BottomPanel, _waysCount, AppResources.Facelift_Slot_Bottom_Panel_Ways_Count);
        }

    }
}
