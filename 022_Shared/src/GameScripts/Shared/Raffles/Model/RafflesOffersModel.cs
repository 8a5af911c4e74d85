/*
 * Turns offer DTOs into OfferInfo entries, each an offer id with the raffle tickets it grants; a
 * null list, as used by Empty, gives no offers.
 */
using System.Collections.Generic;
using System.Linq;
using BRITEVEX.Shared.Raffles.Model.Dto;

namespace BRITEVEX.Shared.Raffles.Model
{
    public class RafflesOffersModel
    {
        public static readonly RafflesOffersModel Empty = new RafflesOffersModel(null);

        public class OfferInfo
        {
            public class Reward
            {
                public readonly RaffleType Type;
                public readonly long       Count;

                public Reward(RaffleType type, long count)
                {
                    Type = type;
                    Count = count;
                }
            }

            public readonly long         OfferId;
            public readonly List<Reward> Rewards;

            public OfferInfo(long offerId, List<Reward> rewards)
            {
                OfferId = offerId;
                // The list is kept as given, so types with no reward have no entry and duplicate
                // types stay as separate rewards.
                Rewards = rewards;
            }
        }

        public readonly List<OfferInfo> OfferInfos;

        public RafflesOffersModel(List<OfferInfoDto> dto)
        {
            if (dto != null)
            {
                OfferInfos = dto.Select(o =>
                    new OfferInfo(
                        o.offerId,
                        o.rewards?.Select(r =>
                            new OfferInfo.Reward(RaffleTypeParser.Parse(r.raffleType), r.reward)).ToList() ??
                            new List<OfferInfo.Reward>())
                ).ToList();
            }
            else
            {
                OfferInfos = new List<OfferInfo>();
            }
        }
    }
}
