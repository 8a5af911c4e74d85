/*
 * Extends the fixed-lines bottom panel with one operation, setting the total-win display to a
 * given amount. The fast-cash action plan builder component calls it from the builder's AddCash
 * callback, first with the fast-cash subtotal and then with the full win total. That lets the
 * displayed win rise in two steps during the presentation.
 */
using Evtero;
using SYDENOR.Common.Resources;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Autospins;
using BRITEVEX.Machines.Slots.Components.BottomPanelComponents;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.UI;

namespace BRITEVEX.Machines.Slots.Games.Game335
{
	public class FastCashBottomPanelComponent : FixedLinesWithMaxBetBottomPanelComponent
	{
		public FastCashBottomPanelComponent(Game game, BetManager betManager, ResourceManager resourceManager,
			UIFactory uiFactory, MachinesUIFactory machinesUiFactory,
			IOverlayFactory loadingOverlayFactory, GameSession gameSession,
			MachinesEventAggregator machinesEventAggregator, AutospinFeature autospinFeature) :
				base(game, betManager, resourceManager, uiFactory, machinesUiFactory, loadingOverlayFactory,
					gameSession,
					machinesEventAggregator, autospinFeature)
		{
		}

		public void ChangeTotalWinText(double amount)
		{
			// _showTotalWinInfo is an inherited member; each call passes the whole amount to
			// SetTotalWin rather than an increment.
			_showTotalWinInfo.SetTotalWin(amount);
		}
	}
}
