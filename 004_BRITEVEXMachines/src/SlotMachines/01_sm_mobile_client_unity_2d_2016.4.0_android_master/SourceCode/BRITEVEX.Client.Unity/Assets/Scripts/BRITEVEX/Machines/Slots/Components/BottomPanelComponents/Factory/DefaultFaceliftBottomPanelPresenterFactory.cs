/*
 * Base presenter factory for facelift bottom panels. Init stores the game, bet manager, panel,
 * component and other services, and each virtual Create method builds one bottom panel presenter
 * from them. Subclasses override single Create methods to swap one presenter and inherit the rest.
 * No constructor takes these values, so Init must be called before any Create method; until then
 * the fields those methods read are null.
 */
using Evtero;
using SYDENOR.Common.View;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks.Interfaces;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.UI.Panels;

namespace BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory
{
    public class DefaultFaceliftBottomPanelPresenterFactory : IFaceliftBottomPanelPresenterFactory
    {
        #region protected setting
        /// <summary>
        /// These fields are filled only by Init and are read by the Create methods here and in
        /// subclasses.
        /// </summary>
        protected Game Game;
        protected BetManager BetManager;
        protected IOverlayFactory LoadingOverlayFactory;
        protected IPropertyProvider PropertyProvider;
        protected MachinesEventAggregator MachinesEventAggregator;
        protected BottomPanelItemFactory ItemFactory;
        protected GameEnvironment GameEnvironment;
        protected BottomPanelSounds BottomPanelSounds;
        protected FaceliftMachineBottomPanel BottomPanel;
        protected int GameId;
        protected AutospinFeature AutospinFeature;
        protected FaceliftBottomPanelComponent BottomPanelComponent;
        #endregion

        #region init

        /// <summary>
        /// Overwrites every stored reference. Calling it again rebinds the factory to a new panel
        /// and component.
        /// </summary>
        public void Init(Game game, BetManager betManager, IOverlayFactory loadingOverlayFactory, IPropertyProvider propertyProvider, MachinesEventAggregator machinesEventAggregator, BottomPanelItemFactory itemFactory, GameEnvironment gameEnvironment, BottomPanelSounds bottomPanelSounds, FaceliftMachineBottomPanel bottomPanel, int gameId, AutospinFeature autospinFeature, FaceliftBottomPanelComponent bottomPanelComponent)
        {
            Game = game;
            BetManager = betManager;
            LoadingOverlayFactory = loadingOverlayFactory;
            PropertyProvider = propertyProvider;
            MachinesEventAggregator = machinesEventAggregator;
            ItemFactory = itemFactory;
            GameEnvironment = gameEnvironment;
            BottomPanelSounds = bottomPanelSounds;
            BottomPanel = bottomPanel;
            GameId = gameId;
            AutospinFeature = autospinFeature;
            BottomPanelComponent = bottomPanelComponent;
        }
        #endregion

        #region interface implimentation
        public virtual IBottomPanelInfoPresenter CreateShowTotalBetInfoPresenter()
        {
            return new ShowTotalBetInfoPresenter(BottomPanel, BetManager);
        }

        public virtual IBottomPanelButtonsPresenter CreateAutoSpinPresenter()
        {
            // Autospin choices are looked up per game through GameId.
            return new AutoSpinPresenter(ItemFactory, BottomPanel, BottomPanelComponent, AutospinFeature.GetAutospinValues(GameId), AutospinFeature, MachinesEventAggregator, GameEnvironment.SlotState);
        }

        public virtual IBottomPanelButtonsPresenter CreateSpinStopPresenter()
        {
            return new SpinStopPresenter(ItemFactory, BottomPanel, BottomPanel, BottomPanelComponent, BottomPanelSounds, MachinesEventAggregator);
        }

        public virtual IBottomPanelPresenter CreateFreeSpinsIndicatorPresenter()
        {
            return new FreespinIndicatorPresenter(GameEnvironment, MachinesEventAggregator, BottomPanel);
        }

        /// <summary>
        /// The default max bet presenter is the DisableOnFs variant, and it takes the tooltip block
        /// built by the caller.
        /// </summary>
        public virtual IBottomPanelButtonsPresenter CreateMaxBetPresenter(MaxBetTooltipBlock tooltip)
        {
            return new DisableOnFsMaxBetPresenter(ItemFactory, BottomPanel, tooltip, BottomPanelComponent, BetManager, PropertyProvider, BottomPanelSounds, MachinesEventAggregator);
        }

        /// <summary>
        /// Asks the component for its tooltip. A component that overrides GetMaxBetTooltip, such as
        /// the max bet tooltip multiplier component, therefore changes the tooltip used here.
        /// </summary>
        public virtual MaxBetTooltipBlock CreateMaxBetTooltipBlock()
        {
            return new MaxBetTooltipBlock(Game, BottomPanelComponent.GetMaxBetTooltip(), BetManager);
        }

        public virtual IBottomPanelButtonsPresenter CreateChangingBetPresenter()
        {
            return new ChangingBetPresenter(ItemFactory, BottomPanel, BetManager, BottomPanelSounds);
        }

        public virtual IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            // Uses the panel's FramePulse; FaceliftSkipBottomPanelPresenterFactory uses
            // Game.FramePulse instead.
            return new ShowTotalWinInfoPresenter(BottomPanel, BottomPanelComponent,BottomPanel.FramePulse, BetManager);
        }

        public virtual IBottomPanelButtonsPresenter CreatePaytablePresenter()
        {
            return new PaytablePresenter(ItemFactory, BottomPanel, BottomPanelSounds, GameEnvironment.SlotEventDispatcher);
        }

        public virtual IBottomPanelPresenter CreateWelcomeTextPresenter()
        {
            // Uses BetManager.MaxLines, whereas CustomLinesTextFaceliftBottomPanelPresenterFactory
            // can fix a different count.
            return new WelcomeTextInTotalWinPresenter(BottomPanel, BetManager.MaxLines, TextResources.AppResources.Facelift_Slot_Bottom_Panel_Lines_Count);
        }

        /// <summary>
        /// The tooltip block comes from the caller. FaceliftSkipBottomPanelComponent passes one
        /// built on its skip tooltip rather than the max bet tooltip.
        /// </summary>
        public virtual SpinSkipPresenter CreateSpinSkipPresenter(MaxBetTooltipBlock skipTooltipBlock)
        {
            return new SpinSkipPresenter(ItemFactory, BottomPanel, BottomPanel, BottomPanelComponent, BottomPanelSounds, skipTooltipBlock, MachinesEventAggregator);
        }
        #endregion
    }
}
