/*
 * Supplies the end-of-free-spins popup for this game. When a free-spin round finishes, the base
 * component calls CreatePopup with that spin's response. The override builds the themed popup
 * through the stored UI factory and fills it from the response's fields.
 */
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Machines.Slots.Components.Assets;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game289
{
	internal class EnchantedOzEndFreespinPopupComponent : EndFreespinPopupComponent
	{
		private readonly MachinesUIFactory _machinesUIFactory;

		public EnchantedOzEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory,
			UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory,
			MachinesEventAggregator aggegator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
			: base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, aggegator, megaWinComponent, socialNetwork)
		{
			_machinesUIFactory = machinesUIFactory;
		}

		protected override SYDENOR.Common.UI.Popup<Evtero.Unit> CreatePopup(BRITEVEX.Machines.Networking.Model.SpinResponseEx spin)
		{
			// The theme and multiplier come from MinigameId and FreeSpinsMultiplier, the total win
			// from FreeSpinsAmount, and the spin count from TotalFreeSpins. A MinigameId other
			// than 1, 3 or 13 makes WithParams throw here.
			return _machinesUIFactory.CreateAndInitialize<EnchantedOzEndFreespinPopup>(ResourceManager)
				.WithParams(spin.MinigameId, spin.FreeSpinsMultiplier)
				.WithTotalWin(spin.FreeSpinsAmount) //FreeSpinsAmount
				.WithSpinsWin(spin.TotalFreeSpins);
		}
	}
}
