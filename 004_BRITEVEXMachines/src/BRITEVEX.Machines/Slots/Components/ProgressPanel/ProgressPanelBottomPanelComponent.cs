/*
 * Bottom panel for machines with a progress panel. It keeps the base panel's behaviour and adds
 * two direct setters: one adds to the session balance and one writes the total win display. It
 * keeps its own reference to the game session for the balance change.
 */
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using Game = Evtero.Game;

namespace BRITEVEX.Machines.Slots.Components.ProgressPanel
{
	public class ProgressPanelBottomPanelComponent : DefaultBottomPanelComponent
	{
		private readonly GameSession _session;

		public ProgressPanelBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager,
			UIFactory uiFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory,
			GameSession gameSession, MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature)
			: base(game, betManager, resourceManager, uiFactory, machinesUIFactory, loadingOverlayFactory, gameSession,
				machinesEventAggregator, autospinFeature)
		{
			_session = gameSession;
		}

		/// <summary>
		/// A negative amount lowers the balance, and this method applies no check on the value.
		/// </summary>
		public void AddBalanceManually(double amount)
		{
			_session.Balance += amount;
		}

		/// <summary>
		/// Forwards the value to the base panel's _showTotalWinInfo.
		/// </summary>
		public void SetTotalWin(double value)
		{
			_showTotalWinInfo.SetTotalWin(value);
		}
	}
}
