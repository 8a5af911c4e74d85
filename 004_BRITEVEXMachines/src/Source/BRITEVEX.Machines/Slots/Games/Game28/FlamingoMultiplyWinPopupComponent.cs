/*
 * Provides the multiply-win popup component for this game. Its only change to the base component
 * is which popup type CreatePopup builds.
 */
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using MachinesEventAggregator = BRITEVEX.Machines.Slots.Components.Infra.MachinesEventAggregator;

namespace BRITEVEX.Machines.Slots.Games.Game28 {
    internal class FlamingoMultiplyWinPopupComponent : MultiplyWinPopupComponent {
        public FlamingoMultiplyWinPopupComponent(IOverlayFactory overlayFactory, MachinesUIFactory machinesUiFactory,
                                                 MachinesEventAggregator machinesEventAggregator, GameSession gameSession,
                                                 MultiplyWinRequestorComponent requestorComponent)
            : base(overlayFactory, machinesUiFactory, machinesEventAggregator, gameSession, requestorComponent) {
        }

        /// <summary>
        /// The UI factory creates and initializes FlamingoMultiplyWinPopup using this component's
        /// ResourceManager, so the base component gets the card-history popup instead of a generic
        /// one.
        /// </summary>
        protected override MultiplyWinPopup CreatePopup(MachinesUIFactory machinesUiFactory) {
            return machinesUiFactory.CreateAndInitialize<FlamingoMultiplyWinPopup>(ResourceManager);
        }
    }
}
