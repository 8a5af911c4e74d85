/*
 * A facelift bottom-panel factory that replaces the bet selector with a multiplier selector and
 * shows the ways count in the welcome text. All other presenters come from the default factory.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class WaysMultiplierFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        /// <summary>
        /// The ways count, fixed at construction, that the welcome text shows under the ways-count
        /// resource.
        /// </summary>
        protected readonly int _waysCount;
        private bool _isTotalWin;
        private bool _isTotalWinIndicator;

        public WaysMultiplierFaceliftBottomPanelPresenterFactory(int waysCount)
        {
            _waysCount = waysCount;
        }

        public override IBottomPanelButtonsPresenter CreateChangingBetPresenter()
        {
            return new ChangingMultiplierPresenter(ItemFactory, BottomPanel, BetManager, BottomPanelSounds);
        }

        public override IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            return new WelcomeTextInTotalWinPresenter(BottomPanel, _waysCount,
                AppResources.Facelift_Slot_Bottom_Panel_Ways_Count);
        }
    }
}
