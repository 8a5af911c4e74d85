/*
 * Keeps the whole base end-of-free-spins flow and changes only the popup. It creates an
 * OrientalSecretsEndFreeSpinPopup, filled with the same total win and spin count the base popup
 * gets.
 */
namespace BRITEVEX.Machines.Slots.Games.Game12
{
    using Components.PopupsComponents;
    using Components.PopupsComponents.LobbyPopups;
    using Evtero;
    using SYDENOR.Common.SocialNetwork;
    using SYDENOR.Common.UI;
    using BRITEVEX.Machines.Networking.Model;
    using BRITEVEX.Machines.Networking.Model.Events;
    using BRITEVEX.Machines.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Common.Views.Overlays;

    internal class OrientalSecretsEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUIFactory;

        public OrientalSecretsEndFreespinPopupComponent(GameSession gameSession,
            ControllerFactory controllerFactory, UIFactory uiFactory,
            CommandFactory commandFactory, MachinesUIFactory machinesUiFactory,
            IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork)
            : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUiFactory,
            loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            // The base class's factory field is private, so the subclass stores the same injected
            // instance for its own CreatePopup.
            _machinesUIFactory = machinesUiFactory;
        }
        
        protected override Popup<Unit> CreatePopup(SpinResponseEx current)
        {
            // This overrides the base CreatePopup, so the base handler shows this popup in place
            // of the generic EndFreeSpinPopup.
            return _machinesUIFactory.CreateAndInitialize<OrientalSecretsEndFreeSpinPopup>(ResourceManager)
                .WithTotalWin(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins);
        }
    }
}
