/*
 * Data holder with a short per-type raffle summary list and a view status for the last draw, keyed
 * by raffle id. No logic or validation happens here.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class RaffleShortInfoDto
    {
        public List<RaffleInfo> raffleShortcuts;
        public  UserViewStatus lastDrawUserViewStatus;

        public class RaffleInfo
        {
            public string raffleType;
            public long lobbyCountdownIndicationMinutes;
            public  long timeLeftToDraw;
        }

        public class UserViewStatus
        {
            public long raffleId;
            public bool viewStatus;
        }
    }
}
