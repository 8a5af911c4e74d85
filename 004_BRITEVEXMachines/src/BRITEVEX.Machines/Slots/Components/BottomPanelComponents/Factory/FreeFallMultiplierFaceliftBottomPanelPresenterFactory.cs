/*
 * A facelift bottom-panel factory that changes the defaults in four places. It uses a multiplier
 * selector instead of the bet selector, a ways-count welcome text, a max-bet presenter with skip
 * handling, and the respin total-win presenter.
 */
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.TextResources;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    internal class FreeFallMultiplierFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory
    {
        /// <summary>
        /// The ways count, fixed at construction, that the welcome text shows.
        /// </summary>
        protected readonly int WaysCount;

        public FreeFallMultiplierFaceliftBottomPanelPresenterFactory(int waysCount)
        {
            WaysCount = waysCount;
        }

        public override IBottomPanelButtonsPresenter CreateChangingBetPresenter()
        {
            return new ChangingMultiplierPresenter(ItemFactory, BottomPanel, BetManager, BottomPanelSounds);
        }

        public override IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            // The welcome text uses the ways-count resource together with the fixed ways count,
            // not the bet manager's line count.
            return new WelcomeTextInTotalWinPresenter(BottomPanel, WaysCount,
                AppResources.Facelift_Slot_Bottom_Panel_Ways_Count);
        }

        public override IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltip)
        {
            return new MaxBetSkipPresenter(ItemFactory, BottomPanel, tooltip, BottomPanelComponent, BetManager, PropertyProvider,
                BottomPanelSounds, MachinesEventAggregator);
        }

        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // The frame pulse comes from Game here, while other factories in this set take it from
            // BottomPanel.
            return new ShowRespinTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, Game.FramePulse, BetManager);
        }
    }
}
