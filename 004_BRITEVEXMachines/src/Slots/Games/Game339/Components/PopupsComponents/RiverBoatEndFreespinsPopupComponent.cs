/*
 * Keeps the inherited end-of-freespins flow but picks a win popup or a loss popup from
 * FreeSpinsAmount. Only the win popup is built with sharing enabled.
 */
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Game339.Popups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Tournamania.Views;

namespace BRITEVEX.Machines.Slots.Games.Game339
{
    /// <summary>
    /// К-т для окончания фриспинов
    /// </summary>
    class RiverBoatEndFreespinsPopupComponent : EndFreespinsWithCoinsSharePopupComponent
    {
        /// <summary>
        /// The base class keeps its own copy of the factory private, so this class stores the
        /// factory again for its override.
        /// </summary>
        private readonly MachinesUIFactory _machinesUIFactory;

        /// <summary>
        /// Ctor.
        /// </summary>
        public RiverBoatEndFreespinsPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, SYDENOR.Common.SocialNetwork.ISocialNetwork socialNetwork, GiftSharingManager giftSharingManager, ControllerFactory controllerContext, IOverlayFactory overlayFactory) : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork, giftSharingManager, controllerContext, overlayFactory)
        {
            _machinesUIFactory = machinesUIFactory;
        }

        protected override Popup<SharingPopupResult> CreateSharingPopup(SpinResponseEx current)
        {

            // The comparison is strict against 0.01. An amount of 0.01 or 0.005 gives the loss
            // popup; 0.02 gives the win popup. Both popups receive the same amount and total.
            if (current.FreeSpinsAmount > 0.01)
            {
                return _machinesUIFactory
                    .CreateAndInitialize<EndFreespinsWinPopup>(ResourceManager)
                    .WithParams(current.FreeSpinsAmount)
                    .WithSpinsWin(current.TotalFreeSpins)
                    .WithSharing(true)
                    .WithBgSound(true);
            }
            return _machinesUIFactory
                .CreateAndInitialize<EndFreespinsLoosePopup>(ResourceManager)
                .WithParams(current.FreeSpinsAmount)
                .WithSpinsWin(current.TotalFreeSpins)
                .WithSharing(false)
                .WithBgSound(true);
        }
    }
}
