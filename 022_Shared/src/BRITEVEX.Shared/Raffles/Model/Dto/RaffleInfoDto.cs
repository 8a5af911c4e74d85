/*
 * Data holder describing one raffle: its id, type, prize split, ticket list and timing fields. It
 * carries no logic, and values are kept as received.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class RaffleInfoDto
    {
        public long id;
        public Prize rafflePrize;
        public string raffleType;
        public List<string> tickets;
        public long timeLeftToDraw;
        public long lobbyCountdownIndicationMinutes;

        public class Prize
        {
            public long firstPlacePrize;
            public long secondPlacePrize;
            public long places;
        }
    }
}
