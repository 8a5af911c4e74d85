/*
 * Adjusts free-spin counts when a bonus game ends. When the current bonus response has bonus
 * number 1, the event's win amount is added to that response's free-spin count and total. The base
 * composite handler then runs as usual.
 */
using System;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.PopupFactories;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game265
{
    class LovePandaEndBonusEventHandler : EndBonusCompositeEventHandler
    {
        public LovePandaEndBonusEventHandler(ControllerFactory controllerFactory, IOverlayFactory overlayFactory, CommandFactory commandFactory, MegaWinPopupComponent megaWinComponent)
            : base(controllerFactory, overlayFactory, megaWinComponent, commandFactory)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            var bonusGameEndedEvent = e as BonusGameEndedEvent;
            if (bonusGameEndedEvent != null)
            {
                Process(bonusGameEndedEvent);
            }
            // The base handler runs for every event, including one just processed, so it sees the
            // adjusted counts and its return value is the result.
            return base.HandleEvent(e);
        }

        private void Process(BonusGameEndedEvent e)
        {
            var bonus = StateMachine.Bonus.CurrentResponse;
            if (bonus.BonusNumber == 1) //It's free spin no real bonus
            {
                // Convert.ToInt32 throws OverflowException outside the Int32 range; e.g. WinAmount
                // 5 with Count 3 and TotalFreeSpins 10 gives 8 and 15.
                var winAmount = Convert.ToInt32(e.WinAmount);
                bonus.FreeSpins.Count += winAmount;
                bonus.TotalFreeSpins += winAmount;
            }
        }
    }
}
