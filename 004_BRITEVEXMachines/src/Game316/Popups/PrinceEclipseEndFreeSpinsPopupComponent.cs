/*
 * Builds the game-specific end-of-free-spins popup from a spin response. The factory creates and
 * initializes PrinceEclipseEndFreeSpinsPopup with the resource manager. FreeSpinsAmount is then
 * passed as the total win and TotalFreeSpins as the spin count. Everything else is left to the
 * base component.
 */
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game316
{
    internal class PrinceEclipseEndFreeSpinsPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUiFactory;

        public PrinceEclipseEndFreeSpinsPopupComponent(GameSession gameSession,
                                                       ControllerFactory controllerFactory,
                                                       UIFactory uiFactory,
                                                       CommandFactory commandFactory,
                                                       MachinesUIFactory machinesUiFactory,
                                                       IOverlayFactory loadingOverlayFactory,
                                                       MachinesEventAggregator machinesEventAggregator,
                                                       MegaWinPopupComponent megaWinComponent,
                                                       ISocialNetwork socialNetwork)
            : base(gameSession,
                   controllerFactory,
                   uiFactory,
                   commandFactory,
                   machinesUiFactory,
                   loadingOverlayFactory,
                   machinesEventAggregator, megaWinComponent,
                   socialNetwork)
        {
            // The same factory also goes to the base constructor; it is kept in this field because
            // CreatePopup uses it.
            _machinesUiFactory = machinesUiFactory;
        }

        /// <summary>
        /// WithTotalWin runs before WithSpinsWin, so a zero FreeSpinsAmount has already set up the
        /// popup's lose-state subscription when the spin count is applied.
        /// </summary>
        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            return _machinesUiFactory.CreateAndInitialize<PrinceEclipseEndFreeSpinsPopup>(ResourceManager)
                .WithTotalWin(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins);
        }
    }
}
