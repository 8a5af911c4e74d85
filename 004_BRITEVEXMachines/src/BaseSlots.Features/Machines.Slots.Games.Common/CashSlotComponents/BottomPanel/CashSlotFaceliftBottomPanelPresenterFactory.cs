/*
 * Builds the cash-slot versions of the bottom-panel presenters and keeps references to the
 * spin/stop, max-bet and autospin presenters so CashSlotFaceliftBottomPanelComponent can fetch
 * them through the Get methods. The feature-id arrays given to the constructor are handed to the
 * spin/stop and max-bet presenters, which use them to decide when to stay disabled. Each Get
 * method returns the instance from the latest matching Create call and returns null if that Create
 * has not run.
 */
using Evtero.Scene.V3;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;
using BRITEVEX.Machines.Slots.Games.Common.ReelsJackpot;
using BRITEVEX.Machines.Utils;

namespace BRITEVEX.Machines.Slots.Games.Common.CashSlotComponents.BottomPanel
{

    internal class CashSlotFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory, ICashSlotFaceliftBottomPanelPresenterInterface
    {
        /// <summary>
        /// Protected so subclasses can build or read the spin/stop presenter.
        /// </summary>
        protected CashSlotSpinStopPresenter CashSlotSpinStopPresenter;
        private CashSlotMaxBetPresenter _cashSlotMaxBetPresenter;
        private AutoSpinPresenter _cashSlotAutoSpinPresenter;
        /// <summary>
        /// Feature ids that make the spin/stop presenter stay disabled at the end of spins.
        /// </summary>
        protected readonly string[] FeatureIdsForSpinStopPresenter;
        private readonly string[] _featureIdsForMaxBetPresenter;

        public CashSlotFaceliftBottomPanelPresenterFactory(string[] featureIdsForMaxBetPresenter, string[] featureIdsForSpinStopPresenter)
        {
            _featureIdsForMaxBetPresenter = featureIdsForMaxBetPresenter;
            FeatureIdsForSpinStopPresenter = featureIdsForSpinStopPresenter;
        }
        public override IBottomPanelButtonsPresenter CreateSpinStopPresenter()
        {
            // BottomPanel is passed as both the spin and the stop button.
            CashSlotSpinStopPresenter = new CashSlotSpinStopPresenter(ItemFactory, BottomPanel, BottomPanel, BottomPanelComponent, BottomPanelSounds, MachinesEventAggregator)
                .WithFeaturesToImplementCustomBehaviour(FeatureIdsForSpinStopPresenter);
            return CashSlotSpinStopPresenter;
        }

        public CashSlotSpinStopPresenter GetSpinStopPresenter()
        {
            return CashSlotSpinStopPresenter;
        }

        public override IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltipBlock)
        {
            _cashSlotMaxBetPresenter = new CashSlotMaxBetPresenter(ItemFactory, BottomPanel, tooltipBlock, BottomPanelComponent,
                    BetManager, PropertyProvider, BottomPanelSounds, MachinesEventAggregator)
                .WithFeaturesToImplementCustomBehaviour(_featureIdsForMaxBetPresenter);
            return _cashSlotMaxBetPresenter;
        }

        public CashSlotMaxBetPresenter GetMaxBetPresenter()
        {
            return _cashSlotMaxBetPresenter;
        }

        public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // The free-spin calculator counts the initial amount, the same calculation the
            // component uses on free-spin recovery.
            return new CashSlotTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, BetManager, GameEnvironment.SlotState)
                .SetFreeSpinsWinAmountCalculator(FreeSpinWinAmountCalculator.CalculateWithInitialAmount);
        }

        public override IBottomPanelButtonsPresenter CreateAutoSpinPresenter()
        {
            // The autospin choices come from AutospinFeature for this GameId.
            _cashSlotAutoSpinPresenter = new AutoSpinPresenter(ItemFactory, BottomPanel, BottomPanelComponent, AutospinFeature.GetAutospinValues(GameId),
                AutospinFeature, MachinesEventAggregator, GameEnvironment.SlotState);
            return _cashSlotAutoSpinPresenter;
        }

        public AutoSpinPresenter GetAutoSpinPresenter()
        {
            return _cashSlotAutoSpinPresenter;
        }
    }
}
