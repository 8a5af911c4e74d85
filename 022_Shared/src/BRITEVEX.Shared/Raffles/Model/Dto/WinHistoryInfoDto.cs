/*
 * Data holder for one draw's win history; RafflesWinHistoryModel reads drawTs as Unix milliseconds
 * and parses each reward type string through RaffleWinRewardTypeParser.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class WinHistoryDto
    {
        public long drawTs;

        public List<WinConfig> winConfigs;

        public class WinConfig
        {
            public long place;
            public string ticket;
            public List<Reward> rewards;
            
            public class Reward
            {
                public string type;
                public long value;
            }
        }
    }
}
