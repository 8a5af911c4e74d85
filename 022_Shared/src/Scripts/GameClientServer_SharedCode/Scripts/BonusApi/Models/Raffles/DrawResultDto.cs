/*
 * Data transfer shape for a raffle draw result. It holds the list of winners, the regular draw's
 * maximum prize and number of places, and the current user's last draw result with its own wins.
 * Every nested type implements IDto and uses public lowercase fields. WinnerDto and WinDto share
 * the single-amount RewardDto.
 */
using System.Collections.Generic;
using SYDENOR.Common.Dto;

namespace BRITEVEX.Bonuses.API.Models.Raffles
{
    public class DrawResultDto : IDto
    {
        public List<WinnerDto> winners;
        public RegularDrawPrizesDto regularDrawPrizes;
        public UserLastDrawResultDto userLastDrawResult;

        public class RewardDto : IDto
        {
            public long amount;
        }

        public class WinnerDto : IDto
        {
            public string fullName;
            public long place;
            public string ticket;
            public RewardDto reward;
        }

        public class RegularDrawPrizesDto : IDto
        {
            public long maxPrize;
            public long places;
        }

        public class WinDto : IDto
        {
            public string ticket;
            public long place;
            public RewardDto reward;
        }

        public class UserLastDrawResultDto : IDto
        {
            public long raffleId;
            public string raffleType;
            public long drawTs;
            public List<WinDto> wins;
        }
    }
}
