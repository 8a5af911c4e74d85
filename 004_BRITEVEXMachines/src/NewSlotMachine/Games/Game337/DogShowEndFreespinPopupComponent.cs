/*
 * Builds the end-of-free-spins popup with background sound always on. It passes the free-spin
 * amount and a mode flag, which is 1 for random wilds and 0 otherwise, taken from the shared
 * ScatterType. The spins-win value comes from TotalFreeSpins. The machine UI factory is stored
 * separately because the popup is created through it.
 */
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;


namespace BRITEVEX.Machines.Slots.Games.Game337
{
    internal class DogShowEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUIFactory;
        private readonly DogShowActionPlanBuilderComponent _dogShowActionPlanBuilderComponent;

        public DogShowEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork, DogShowActionPlanBuilderComponent dogShowActionPlanBuilderComponent) : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _machinesUIFactory = machinesUIFactory;
            _dogShowActionPlanBuilderComponent = dogShowActionPlanBuilderComponent;
        }

        /// <summary>
        /// The mode flag reflects the last spin response that the handler processed. That is the
        /// final free spin, not the spin that started the feature.
        /// </summary>
        protected override Popup<Evtero.Unit> CreatePopup(SpinResponseEx current)
        {
            return _machinesUIFactory.CreateAndInitialize<EndFreeSpinPopupWithBgSound>(ResourceManager)
                .WithBgSound(true)
                .WithParams(current.FreeSpinsAmount, _dogShowActionPlanBuilderComponent.ScatterType == DogShowConstants.RandomWildScatter ? 1 : 0).WithSpinsWin(current.TotalFreeSpins);
        }
    }
}
