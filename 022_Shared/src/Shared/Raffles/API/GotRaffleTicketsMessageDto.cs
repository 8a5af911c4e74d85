/*
 * Carries a ticket-received message: a count per TicketType, a numeric timestamp, a source type
 * string and an event id.
 */
namespace BRITEVEX.Shared.Raffles.API
{
    using System.Collections.Generic;
    using Bonuses.API.Models.Raffles;

    public class GotRaffleTicketsMessageDto
    {
        public Dictionary<TicketType, int> tickets;
        public long timestamp;
        public string sourcetype;
        public string eventId;
    }
}
