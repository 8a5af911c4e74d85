/*
 * Adds Game341 bookkeeping to the end of a bonus game, ahead of the shared end-bonus handling.
 * When the chosen bonus room is the scatter room, the free spins won in the bonus are merged into
 * the current bonus response and free spins are flagged to begin.
 */
using Core.Controllers.Infra.Events;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Views.Overlays;

namespace BRITEVEX.Machines.Slots.Games.Game341
{
    internal class AmericanEagleEndBonusEventHandler : EndBonusCompositeEventHandler
    {
        public AmericanEagleEndBonusEventHandler(ControllerFactory controllerFactory, IOverlayFactory overlayFactory,
            CommandFactory commandFactory, MegaWinPopupComponent megaWinComponent) :
            base(controllerFactory, overlayFactory, megaWinComponent, commandFactory)
        {
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Process runs before base.HandleEvent, so the base handler already sees the updated
            // response.
            if (e is BonusGameEndedEvent)
            {
                Process(e as BonusGameEndedEvent);
            }

            return base.HandleEvent(e);
        }

        private void Process(BonusGameEndedEvent e)
        {
            var response = StateMachine.Bonus.CurrentResponse;
            if (response.BonusChoosenRoom == AmericanEagleConstants.ScatterBonusNumber)
            {
                // The won count is added to both the current and the total count: Count 0 and
                // TotalFreeSpins 5 with 10 won become 10 and 15. During gift free spins IsGift is
                // flipped, not set.
                var freeSpins = e.FreeSpinsCount;
                response.FreeSpins.Count += freeSpins;
                response.TotalFreeSpins += freeSpins;
                response.WinType = e.WinType;
                response.FreeSpins.IsBegin = true;

                if (GameEnvironment.SlotState.IsGiftFreeSpins)
                {
                    response.FreeSpins.IsGift = !response.FreeSpins.IsGift;
                }
            }
        }
    }
}
