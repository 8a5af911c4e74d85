/*
 * Lets the player page through their tickets of one raffle type, one at a time, with wrap-around
 * navigation. Enter builds the ticket list for the type chosen on the view, or for the first type
 * that has tickets. It then clamps the saved index and shows that ticket. The next and previous
 * buttons start an animation and move the index. Events raised by the ticket control node refresh
 * the shown ticket and end the transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Evtero.Content;
using SYDENOR.Common;
using BRITEVEX.Shared.Raffles.Model;

namespace BRITEVEX.Shared.Raffles.UI.MainScreenStates
{
    public class TicketsState : MainScreenState
    {
        /// <summary>
        /// Set when a navigation animation starts and cleared by the TicketTransitionComplete
        /// event, so clicks during an animation are ignored.
        /// </summary>
        private bool _inTransition;
        private IDictionary<RaffleType, List<string>> _tickets;
        /// <summary>
        /// Kept between visits, so entering again returns to the same position if it is still in
        /// range.
        /// </summary>
        private int _currenTicketIndex;
        private string[] _filteredTickets;

        public override void SetModel(IRafflesModel model)
        {
            _tickets = model.Tickets;
        }

        public override void Enter()
        {
            // With no type chosen on the view, the first key whose list has any ticket is used.
            // First throws if no type has tickets.
            var type = View.SelectedTicketType == RaffleType.Invalid
                ? _tickets.Keys.First(t => _tickets[t].Any())
                : View.SelectedTicketType;

            _filteredTickets = _tickets[type]?.ToArray() ?? new string[0];
            View.MainScene_TicketsTransition();
            View.ButtonsCount_GetTickets();

            View.MoreTicketsButton.Clicked += OnMoreTicketsClicked;

            // Clamps the index into 0 to Length-1, for example a saved 7 with 3 tickets gives 2.
            // With no tickets, Min gives -1 and Max lifts it to 0.
            _currenTicketIndex = Math.Max(Math.Min(_filteredTickets.Length - 1, _currenTicketIndex), 0);

            if (type == RaffleType.Silver)
            {
                View.BigTicketType_Silver();
            }
            else
            {
                View.BigTicketType_Golden();
            }

            UpdateTicketsInfo();
        }

        public override void OnExit()
        {
            View.MoreTicketsButton.Clicked -= OnMoreTicketsClicked;
            View.ButtonsCount_BtnDisable();
        }

        /// <summary>
        /// Button and event-filter hookups are made once in Init and never removed, unlike the
        /// more-tickets button, which is tied to Enter and OnExit.
        /// </summary>
        protected override void OnInit()
        {
            View.NextTicketButton.Clicked += OnRightClicked;
            View.PreviousTicketButton.Clicked += OnLeftClicked;

            View.TicketsControlNode.EventFilters.Add(new EventFilterByEventName("previousTicketNumber", OnNextTicket));
            // The previous and next animation events both run OnNextTicket, which only redraws the
            // current index, already changed by the click.
            View.TicketsControlNode.EventFilters.Add(new EventFilterByEventName("nextTicketNumber", OnNextTicket));
            View.TicketsControlNode.EventFilters.Add(new EventFilterByEventName("TicketTransitionComplete", OnTicketTransitionEnd));
        }

        private void OnNextTicket()
        {
            UpdateTicketsInfo();
        }

        private void UpdateTicketsInfo()
        {
            // The position is shown counting from one, so index 0 of 5 tickets appears as 1 of 5.
            View.SetCurrentTicketInfo(_filteredTickets[_currenTicketIndex], _currenTicketIndex + 1, _filteredTickets.Length);
        }

        private void OnTicketTransitionEnd()
        {
            _inTransition = false;
        }

        private void OnLeftClicked()
        {
            if (_inTransition)
            {
                return;
            }

            View.TicketOpen_Previous();

            // The flag is set before the index moves, so a second click is rejected until
            // TicketTransitionComplete arrives.
            _inTransition = true;

            ChangeCurentTicket(-1);
        }

        private void OnRightClicked()
        {
            if (_inTransition)
            {
                return;
            }

            View.TicketOpen_Next();
            _inTransition = true;

            ChangeCurentTicket(1);
        }

        private void ChangeCurentTicket(int dif)
        {
            _currenTicketIndex += dif;

            var ticketsCount = _filteredTickets.Length;
            // Adding the count before the modulo keeps the result non-negative. For example, 5
            // tickets at index 0 moving by -1 gives (-1+5)%5 = 4, the last ticket.
            _currenTicketIndex = (_currenTicketIndex + ticketsCount) % ticketsCount;
        }

        private void OnMoreTicketsClicked()
        {
            // Closes the screen with the ToPaymentPage result.
            View.DoClose(RafflesScreenResult.ToPaymentPage);
        }
    }
}
