/*
 * Factory for the facelift bottom panel presenters, covering bet, win, spin, autospin, free spins,
 * paytable, welcome and skip controls. Init takes every shared dependency in one call, and the
 * Create methods take none of them. The max bet tooltip block is created on its own and passed
 * into the presenters that need it.
 */
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Dto;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    public interface IFaceliftBottomPanelPresenterFactory
    {
        /// <summary>
        /// The Create methods have no parameters for these dependencies, so Init is the only way
        /// the interface passes them in.
        /// </summary>
        void Init(
            Evtero.Game game,
            BetManager betManager,
            SYDENOR.Common.View.IOverlayFactory loadingOverlayFactory,
            BRITEVEX.Contracts.Property.IPropertyProvider propertyProvider,
            MachinesEventAggregator machinesEventAggregator,
            BottomPanelItemFactory itemFactory,
            GameEnvironment gameEnvironment,
            BottomPanelSounds bottomPanelSounds,
            FaceliftMachineBottomPanel bottomPanel,
            int gameId,
            AutospinFeature autospinFeature,
            FaceliftBottomPanelComponent bottomPanelComponent);

        IBottomPanelInfoPresenter CreateShowTotalBetInfoPresenter();
      
        IBottomPanelButtonsPresenter CreateAutoSpinPresenter();

        IBottomPanelButtonsPresenter CreateSpinStopPresenter();
      
        IBottomPanelPresenter CreateFreeSpinsIndicatorPresenter();

        IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltip);

        /// <summary>
        /// Its result is the type that CreateMaxBetPresenter and CreateSpinSkipPresenter accept, so
        /// this block is created first.
        /// </summary>
        MaxBetTooltipBlock CreateMaxBetTooltipBlock();

        IBottomPanelButtonsPresenter CreateChangingBetPresenter();

        IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter();

        IBottomPanelButtonsPresenter CreatePaytablePresenter();

        IBottomPanelPresenter CreateWelcomeTextPresenter();
        SpinSkipPresenter CreateSpinSkipPresenter(MaxBetTooltipBlock skipTooltipBlock);
    }
}
