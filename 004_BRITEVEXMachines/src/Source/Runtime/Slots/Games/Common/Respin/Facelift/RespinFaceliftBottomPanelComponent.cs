/*
 * Bottom panel variant for respin games. Its presenter factory puts in a respin total-win
 * presenter, built from the bottom panel, its frame pulse and the bet manager. While started, the
 * component listens for the game's init state. When the first response is a respin, the presenter
 * gets that response and the total win is set from its collapsing win amount, so a resumed respin
 * shows its running win.
 */
using Evtero;
using ReelsEngine.BaseGame.StateMachine;
using ReelsEngine.BaseGame.StateMachine.States;
using ReelsEngine.GameControllers.Interfaces;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelBlocks;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.Slots.Games.Common.CompositeTotalBet.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.Respin;
using BRITEVEX.Machines.Slots.Games.Common.Respin.Facelift;
using SYDENOR.Common.View;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents.Factory;

namespace BRITEVEX.Machines.Slots.Games.Common.Respin.Facelift {
	internal class RespinFaceliftBottomPanelPresenterFactory : DefaultFaceliftBottomPanelPresenterFactory {
		public override IShowTotalWinInfoPresenter CreateShowTotalWinInfoPresenter() {
			return new RespinShowTotalWinInfoPresenter(BottomPanel, BottomPanelComponent, BottomPanel.FramePulse, this.BetManager);
		}
	}

	public class RespinFaceliftBottomPanelComponent : FaceliftBottomPanelComponentOld {
		public RespinFaceliftBottomPanelComponent(Game game
			, BetManager betManager
			, UIFactory uiFactory
			, IOverlayFactory loadingOverlayFactory
			, BRITEVEX.Contracts.Property.IPropertyProvider propertyProvider
			, MachinesEventAggregator machinesEventAggregator
			, global::EventBus.IEventBusPublisher eventBusPublisher
			, AutospinFeature autospinFeature
			, ICompositeTotalBet compositeTotalBet) : base(game, betManager, uiFactory, loadingOverlayFactory, propertyProvider, machinesEventAggregator,
			eventBusPublisher, autospinFeature, compositeTotalBet, null) {
		}

		protected override void OnStart() {
			base.OnStart();
			// Added after the base start and removed before the base stop, so the handler runs
			// only while the base panel is started.
			StateMachine.InitGame.Entered += RecoverRespinTotalWin;
		}

		protected override void OnStop() {
			StateMachine.InitGame.Entered -= RecoverRespinTotalWin;
			base.OnStop();
		}

		private void RecoverRespinTotalWin() {
			// The cast below needs the total-win presenter to be a
			// RespinShowTotalWinInfoPresenter, as the factory above creates; any other type throws
			// InvalidCastException.
			if (RespinUtils.IsRespin(StateMachine.InitGame.CurrentResponse)) {
				((RespinShowTotalWinInfoPresenter)ShowTotalWinInfo).SetResponse(StateMachine.InitGame.CurrentResponse);
				ShowTotalWinInfo.SetTotalWin(StateMachine.InitGame.CurrentResponse.CollapsingWinAmount);
			}
		}
	}
}
