/*
 * Turns purchase-reward DTOs into a list of RewardInfo entries, each holding a price and a ticket
 * count per raffle type, and looks an entry up by price. A null DTO list, as used by Empty, yields
 * no entries, and a price with no entry still gets a RewardInfo whose counts are all zero.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model.Dto;
using Evtero.Ext;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RafflesPaymentRewardsModel
    {
        public static readonly RafflesPaymentRewardsModel Empty = new RafflesPaymentRewardsModel(null);

        public class RewardInfo
        {
            public class Reward
            {
                public readonly RaffleType Type;
                public readonly int        Count;

                public Reward(RaffleType type, int count)
                {
                    Type = type;
                    Count = count;
                }
            }

            public readonly double Cost;
            public readonly Dictionary<RaffleType, int> Rewards;

            public RewardInfo(double cost, List<Reward> rewards)
            {
                Cost = cost;
                
                var values = Enum.GetValues(typeof(RaffleType)).Cast<RaffleType>();
                // Fills an entry for every RaffleType value, so lookups never miss a key, and
                // types with no matching reward get 0; e.g. rewards of Silver×5 give Silver→5 and
                // every other type→0.
                Rewards = values.ToDictionary(t => t, t => rewards.SafeGetFirstOrDefault(r => r.Type == t)?.Count ?? 0);
            }
        }

        public readonly List<RewardInfo> RewardInfos;

        public RafflesPaymentRewardsModel(List<PurchaseRewardDto> dto)
        {
            if (dto != null)
            {
                RewardInfos = dto.Select(ri => new RewardInfo(ri.price,
                        ri.ticketRewards?.Select(t => new RewardInfo.Reward(RaffleTypeParser.Parse(t.raffleType), t.amount)).ToList() ??
                        new List<RewardInfo.Reward>()))
                    .ToList();
            }
            else
            {
                RewardInfos = new List<RewardInfo>();
            }
        }
        
        public RewardInfo GetRewardForPurchase(double price)
        {
            // With double.Epsilon as the tolerance this is an exact price match in practice, and
            // with no match a fresh all-zero RewardInfo for that price comes back, never null.
            return RewardInfos.FirstOrDefault(r => System.Math.Abs(r.Cost - price) <= double.Epsilon) ??
                            new RewardInfo(price, new List<RewardInfo.Reward>());
        }
    }
}
