/*
 * Tier definition with its name, required and maximum loyalty points, and its TierBenefit list.
 */
using System.Collections.Generic;

namespace BRITEVEX.Trs.API.Model.Dto
{
    public class TierInfo
    {
        public int tierId;

        public string tierName;
        public long requiredLoyaltyPoints;
        public long maximumLoyaltyPoints;

        public List<TierBenefit> tierBenefits;
    }
}
