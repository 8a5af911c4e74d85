/*
 * Builds the popup that closes this game's free spins. CreatePopup hands off to
 * CreateEndFreespinPopup. That method starts from the session's free-spin win and spin count. When
 * the bet carries game-specific parameters, it replaces the win, bet, multiplier and spin count
 * with values from those parameters. It also writes the win back into current. Gift free spins
 * then take over the spin count, and the popup is filled with the total win, the spin count and a
 * bet-times-multiplier formula.
 */
using System;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game38 {

    internal class SpinUpEndFreeSpinsPopupComponent : EndFreespinPopupComponent {

        private readonly MachinesUIFactory _machinesUIFactory;

        public SpinUpEndFreeSpinsPopupComponent(GameSession gameSession, ControllerFactory controllerFactory, UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory, IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator, MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork) : base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork) {
            _machinesUIFactory = machinesUIFactory;
        }

        protected override SYDENOR.Common.UI.Popup<Evtero.Unit> CreatePopup(SpinResponseEx current) {
            return CreateEndFreespinPopup(current);
        }

        public EndFreeSpinPopup CreateEndFreespinPopup(SpinResponseEx current) {
            var response = current.AsOre();

            var winAmount = current.FreeSpinsAmount;
            // Without parameters the bet is the win and the multiplier is 1, so the formula reads
            // as win × 1 = win.
            var bet = winAmount;
            var multiplier = 1;
            var totalSpins = current.TotalFreeSpins;

            if (response.user_bet.specificGameParameters != null) {
                winAmount = Convert.ToDouble(response.user_bet.specificGameParameters["win"]);
                bet = Convert.ToDouble(response.user_bet.specificGameParameters["freeSpinAmount"]);
                multiplier = Convert.ToInt32(response.user_bet.specificGameParameters["multiplier"]);
                totalSpins = Convert.ToInt32(response.user_bet.specificGameParameters["total_special_free_spins"]);
                // WithTotalWin reads current.FreeSpinsAmount, so writing the parameter win back
                // here keeps the total and the formula in agreement.
                current.FreeSpinsAmount = winAmount;
            }

            // This check runs after the parameter block, so for a gift the gift count replaces
            // even total_special_free_spins.
            if (StateMachine.MakeRequest.PreviousResponse.FreeSpins.IsGift) {
                totalSpins = current.TotalGiftFreeSpins;
            }

            return _machinesUIFactory
            .CreateAndInitialize<EndFreeSpinPopup>(ResourceManager)
            .WithTotalWin(current.FreeSpinsAmount)
            .WithSpinsWin(totalSpins)
            .WithFormula(bet, multiplier, winAmount);
        }

    }

}
