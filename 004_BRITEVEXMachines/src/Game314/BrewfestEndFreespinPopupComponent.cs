/*
 * Chooses which popup to show when free spins end, based on the spin response's free spin mode.
 * Happy hour spins, detected through the BrewfestExtensions check, get the happy hour popup. Every
 * other response gets the sticky beer popup. Both popups are created through the machines UI
 * factory with the component's resource manager. Each is then filled through chained calls with
 * the response's FreeSpinsAmount and TotalFreeSpins.
 */
using Evtero;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Scenes.Popups.Lobby;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game314
{
    class BrewfestEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUIFactory;

        public BrewfestEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _machinesUIFactory = machinesUIFactory;
        }

        /// <summary>
        /// Any mode id other than happy hour falls through to the sticky beer popup, so an unknown
        /// mode also shows that popup.
        /// </summary>
        protected override Popup<Unit> CreatePopup(SpinResponseEx current)
        {
            if (current.IsHappyHourFreeSpins())
            {
                // The two branches differ only in the popup type. Both pass FreeSpinsAmount to
                // WithTotalWin and TotalFreeSpins to WithSpinsWin.
                return _machinesUIFactory.CreateAndInitialize<BrewfestPopups.HappyHourEndFreeSpinPopup>(ResourceManager)
                    .WithTotalWin(current.FreeSpinsAmount)
                    .WithSpinsWin(current.TotalFreeSpins);
            }
            return _machinesUIFactory.CreateAndInitialize<BrewfestPopups.StickyBeerEndFreeSpinPopup>(ResourceManager)
                    .WithTotalWin(current.FreeSpinsAmount)
                    .WithSpinsWin(current.TotalFreeSpins);
        }
    }
}
