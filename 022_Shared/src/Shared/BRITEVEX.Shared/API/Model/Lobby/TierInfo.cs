/*
 * Tier definition with point bounds and a list of benefits. Each benefit carries its tier id, an
 * active flag, and both a numeric and a string value.
 */
using System.Collections.Generic;


namespace BRITEVEX.Shared.API.Model.Lobby
{
    public class TierInfo
    {
        public int tierId;
        public string tierName;
        public int requiredLoyaltyPoints;
        public long maximumLoyaltyPoints; 
        public List<TierBenefit> tierBenefits;
    }

    public class TierBenefit
    {
        public int benefitId;
        public int tierId;
        public bool active;
        public double realValue;
        public string value;
    }
}
