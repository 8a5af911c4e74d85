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
	// The bottom panel of the machines with a progress panel (SlotComponents306, 315, 326): the default panel,
	// whose total win the progress panel's popups also set when the prize pool they paid out is added to the
	// balance outside a spin (ProgressPanelPopupsComponent).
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

		// A prize paid out outside a spin (PeterPan's scatter mini games, SlotComponents332): the spin's balance
		// component adds only the spin's own win, so the feature adds its prize to the player's balance here.
		public void AddBalanceManually(double amount)
		{
			_session.Balance += amount;
		}

		public void SetTotalWin(double value)
		{
			_showTotalWinInfo.SetTotalWin(value);
		}
	}
}
