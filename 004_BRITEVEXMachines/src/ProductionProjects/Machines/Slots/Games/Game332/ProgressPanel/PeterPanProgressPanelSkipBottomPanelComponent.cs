/*
 * Bottom-panel component for this game. It supplies PeterPanShowTotalWinInfoPresenter in place of
 * the base total-win presenter and exposes the panel's TotalWinText scene object.
 * PeterPanFreeSpinMermaidFeatureComponent reads that object to find where its particles should
 * fly.
 */
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.Device.Input;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Services;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.ProgressPanel;
using BRITEVEX.Machines.Slots.Events;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game332
{
    internal class PeterPanProgressPanelSkipBottomPanelComponent : ProgressPanelSkipBottomPanelComponent
    {
        public PeterPanProgressPanelSkipBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession, machinesEventAggregator, autospinFeature)
        {
        }

        /// <summary>
        /// Factory hook called by the base class. It passes the bottom panel, this component, the
        /// panel's FramePulse and the bet manager to the game-specific presenter.
        /// </summary>
        protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
        {
            return new PeterPanShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
        }

        /// <summary>
        /// Read by PeterPanFreeSpinMermaidFeatureComponent.CalculateTargetPosition at flight time.
        /// </summary>
        public Evtero.Scene.SceneObject GetTotalWinObject()
        {
            return BottomPanel.TotalWinText;
        }
    }
}
