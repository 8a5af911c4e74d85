/*
 * Creates the end-of-free-spins popup for this game. It reads a multiplier from the bet's
 * game-specific parameters and divides the free-spins amount by it, so the popup can show the full
 * formula. It also shows the total win and the spin count.
 */
using System;
using System.Collections.Generic;
using Evtero;
using Evtero.Scene;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Slots.Components.PopupsComponents;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.UI;
using BRITEVEX.Shared;

namespace BRITEVEX.Machines.Slots.Games.Game262
{
    internal class BarBoomEndFreespinPopupComponent : EndFreespinPopupComponent
    {
        private readonly MachinesUIFactory _machinesUiFactory;

        public BarBoomEndFreespinPopupComponent(GameSession gameSession, ControllerFactory controllerFactory,
            UIFactory uiFactory, CommandFactory commandFactory, MachinesUIFactory machinesUiFactory,
            IOverlayFactory loadingOverlayFactory, MachinesEventAggregator machinesEventAggregator,
            MegaWinPopupComponent megaWinComponent, ISocialNetwork socialNetwork) :
                base(gameSession, controllerFactory, uiFactory, commandFactory, machinesUiFactory,
                    loadingOverlayFactory, machinesEventAggregator, megaWinComponent, socialNetwork)
        {
            _machinesUiFactory = machinesUiFactory;
        }

        protected override Popup<Unit> CreatePopup(SpinResponseEx current)
        {
            double freeSpinsWin = current.FreeSpinsAmount;
            int multiplier;
            double finalWin;
            IDictionary<string, object> specificGameParameters = current.AsOre().user_bet.specificGameParameters;

            // Without game-specific parameters, the multiplier defaults to 1 and the amount is
            // shown unchanged. When the parameters are present, the "multiplier" key must exist or
            // the indexer throws.
            if (specificGameParameters != null)
            {
                multiplier = Convert.ToInt32(specificGameParameters["multiplier"]);
                // Dividing the free-spins amount by the multiplier gives the amount shown before
                // it: 300 with multiplier 3 gives 100.
                finalWin = freeSpinsWin / multiplier;
            }
            else
            {
                finalWin = freeSpinsWin;
                multiplier = 1;
            }

            // The divided amount goes in the first argument and the full amount in the second, so
            // the formula reads 100 X 3 = 300 for the example above.
            var popup = _machinesUiFactory.CreateAndInitialize<BarBoomEndFreeSpinPopup>(ResourceManager)
                .WithAdditionalParams(finalWin, freeSpinsWin, multiplier);

            return popup.WithTotalWin(freeSpinsWin).WithSpinsWin(current.TotalFreeSpins);
        }
    }
}
