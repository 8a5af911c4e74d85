/*
 * Sets up this game's bottom panel with a custom total-win presenter that tracks whether general
 * free spins are active. The presenter is created by the CreateShowTotalWinInfoPresenter override
 * and kept in TotalWinInfoPresenter. OnInitialize subscribes to the slot state's free-spin start
 * and stop events to set or clear its FreeSpins flag. Only the bet-changing, lines-info and
 * bet-info blocks are registered for betting.
 */
using Evtero;
using Evtero.Scene;
using ReelsEngine.BaseGame.ReelNetAPI;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game312
{
    public class GiantWolfBottomPanelComponent : DefaultBottomPanelComponent
    {
        public GiantWolfShowTotalWinInfoPresenter TotalWinInfoPresenter { get; private set; }
        public SceneObject TotalWinText
        {
            get { return BottomPanel.TotalWinText; }
        }

        public GiantWolfBottomPanelComponent(Evtero.Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUIFactory,
            IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, BRITEVEX.Machines.Slots.Components.Autospins.AutospinFeature autospinFeature)
            : base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The handlers read TotalWinInfoPresenter when the events fire, so
            // CreateShowTotalWinInfoPresenter must have run before the first free-spin event or
            // they will hit a null presenter.
            GameEnvironment.SlotState.StartGeneralFreeSpins += (data) =>
                { TotalWinInfoPresenter.FreeSpins = true; };
            GameEnvironment.SlotState.StopGeneralFreeSpins += (data) =>
                { TotalWinInfoPresenter.FreeSpins = false; };
        }

        protected override void RegisterBetBlocks()
        {
            RegisterBlock(new ChangingBetPresenter(ItemFactory, BottomPanel, _betManager, BottomPanelSounds));
            RegisterBlock(new ShowLinesInfoPresenter(BottomPanel, _betManager));
            RegisterBlock(new ShowBetInfoPresenter(BottomPanel, _betManager));
        }

        /// <summary>
        /// The created presenter is stored so the free-spin handlers can reach it. It receives this
        /// component and the panel's frame pulse.
        /// </summary>
        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            TotalWinInfoPresenter = new GiantWolfShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
            return TotalWinInfoPresenter;
        }
    }
}
