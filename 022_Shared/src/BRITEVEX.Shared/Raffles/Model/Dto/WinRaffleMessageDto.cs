/*
 * Payload of the raffle-win message: raffle id, draw timestamp and winning tickets, each with
 * positioned configs and rewards. RaffleWinMessageHandler receives it but uses only its arrival,
 * to trigger refreshes.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class WinRaffleMessageDto
    {
        public long raffleId;
        public long drawTs;
        public List<Ticket> winTickets;

        public class Ticket
        {
            public List<Config> winConfig;

            public class Config
            {
                public long position;

                public List<Reward> rewards;

                public class Reward
                {
                    public string type;
                    public long value;
                }
            }
        }
    }
}
