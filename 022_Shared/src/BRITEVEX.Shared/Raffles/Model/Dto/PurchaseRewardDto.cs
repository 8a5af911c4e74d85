/*
 * Data holder for a purchase price and the ticket amounts it grants per raffle type.
 */
using System.Collections.Generic;

namespace BRITEVEX.Shared.Raffles.Model.Dto
{
    public class PurchaseRewardDto
    {
        public double price;
        public List<Reward> ticketRewards;

        public class Reward
        {
            public string raffleType;
            public int amount;
        }
    }
}
