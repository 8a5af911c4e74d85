/*
 * Data holder pairing an offer id with per-raffle-type ticket rewards; it has no logic.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class OfferInfoDto
    {
        public long offerId;
        public List<Reward> rewards;

        public class Reward
        {
            public string raffleType;
            public long reward;
        }
    }
}
