/*
 * Builds the end-of-free-spins popup for this game, taking win, base amount, multiplier and spin
 * count from the response's specific parameters when they are present. Otherwise it falls back to
 * the response's own totals with multiplier 1.
 */
using Evtero;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Slots.Common;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Machines.UI.Popups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game46
{
    internal class WildLuckEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUIFactory;

        public WildLuckEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory,
            UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUIFactory,
            IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork) : base(gameSession,
                controllerFactory, uiFactory, commandFactory,
                machinesUIFactory, loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _machinesUIFactory = machinesUIFactory;
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current)
        {
            return CreateEndFreespinPopup(current);
        }

        /// <summary>
        /// Defaults: win and base amount are both FreeSpinsAmount, the multiplier is 1 and the spin
        /// count is TotalFreeSpins.
        /// </summary>
        public EndFreeSpinPopup CreateEndFreespinPopup(SpinResponseEx current)
        {
            var responseEx = current.AsOre();
            var win = current.FreeSpinsAmount;
            var freeSpinAmount = win;
            var multiplier = 1;
            var spins = current.TotalFreeSpins;
            if (responseEx.user_bet.specificGameParameters != null)
            {
                win = System.Convert.ToDouble(responseEx.user_bet.specificGameParameters["win"]);
                freeSpinAmount = System.Convert.ToDouble(responseEx.user_bet.specificGameParameters["freeSpinAmount"]);
                multiplier = System.Convert.ToInt32(responseEx.user_bet.specificGameParameters["multiplier"]);
                spins =
                    System.Convert.ToInt32(responseEx.user_bet.specificGameParameters["total_special_free_spins"]);
                // Writes the parameter win back onto the response, so the popup's total below
                // shows it instead of the original amount.
                current.FreeSpinsAmount = win;
            }
            // A gift round from the previous response overrides the spin count with the gift
            // total, even when the parameters set one.
            if (StateMachine.MakeRequest.PreviousResponse != null && StateMachine.MakeRequest.PreviousResponse.FreeSpins.IsGift)
                spins = current.TotalGiftFreeSpins;
            // The formula receives the three values as read; none is recomputed here.
            return
                _machinesUIFactory.CreateAndInitialize<EndFreeSpinPopup>(ResourceManager).WithTotalWin(
                    current.FreeSpinsAmount).WithSpinsWin(spins).WithFormula(freeSpinAmount, multiplier, win);
        }
    }
}
