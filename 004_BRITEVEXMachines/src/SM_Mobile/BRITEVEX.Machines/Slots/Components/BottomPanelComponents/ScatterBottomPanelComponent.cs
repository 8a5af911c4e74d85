/*
 * Bottom panel that disables its blocks while the scatter-to-free-spin transition runs and
 * restores them when that transition finishes. It also lets callers push a total win amount into
 * the win presenter. The handlers are attached in OnInitialize and detached in OnStop; everything
 * else comes from DefaultBottomPanelComponent.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Components
{
	public class ScatterBottomPanelComponent:DefaultBottomPanelComponent
	{
		public ScatterBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager, UIFactory uiFactory, MachinesUIFactory machinesUiFactory, IOverlayFactory loadingOverlayFactory, GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) : base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory, gameSession ,machinesEventAggregator, autospinFeature)
		{
		}

		protected override void OnInitialize()
		{
			base.OnInitialize();
			// Triggered marks the start of the scatter transition. The blocks stay disabled until
			// Finished calls RestoreBlocks.
			StateMachine.ScatterToBeginFreeSpin.Triggered += ScatterToBeginFreeSpinOnTriggered;
			StateMachine.ScatterToBeginFreeSpin.Finished += ScatterToBeginFreeSpinOnFinished;
		}

		private void ScatterToBeginFreeSpinOnFinished()
		{
			RestoreBlocks();
		}

		private void ScatterToBeginFreeSpinOnTriggered(Evtero.Events.Event e)
		{
			DisableBlocks();
		}

		protected override void OnStop()
		{
			// Detaches the same two handlers that OnInitialize attached, before the base shutdown
			// runs.
			StateMachine.ScatterToBeginFreeSpin.Triggered -= ScatterToBeginFreeSpinOnTriggered;
			StateMachine.ScatterToBeginFreeSpin.Finished -= ScatterToBeginFreeSpinOnFinished;
			base.OnStop();
		}

		protected override ShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter()
		{
			// Builds the presenter from the panel's FramePulse and the bet manager, with this
			// component passed as the owner.
			return new ShowTotalWinInfoPresenter(BottomPanel, this, BottomPanel.FramePulse, _betManager);
		}

		public void SetTotalWin(double winAmount)
		{
			// Forwards the amount to the inherited _showTotalWinInfo presenter.
			_showTotalWinInfo.SetTotalWin(winAmount);
		}
	}
}
