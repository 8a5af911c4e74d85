/*
 * Clamps loyalty tiers into valid ranges, either as raw ints or as LoyaltyStatus values.
 */
using SM.Segmentation.API;

namespace BRITEVEX.Trs.API.Model.Loyalty
{
    public static class LoyaltyExtensions
    {
        public static int NormalizeTier(this int tier, IFeatureProvider featureProvider)
        {
            // The ceiling depends on a segment feature: BlackDiamond when it is enabled, otherwise
            // RoyalDiamond. A tier of 0 or below becomes 1.
            var maxLoyaltyStatus = featureProvider.IsSegmentIdEnabled(GameFeature.BlackDiamondLoyaltyStatus)
                ? LoyaltyStatus.BlackDiamond
                : LoyaltyStatus.RoyalDiamond;
            if (tier > (int)maxLoyaltyStatus)
            {
                tier = (int)maxLoyaltyStatus;
            }
            else if (tier < 1)
            {
                tier = 1;
            }

            return tier;
        }

        public static LoyaltyStatus Normalize(this LoyaltyStatus status)
        {
            // Clamps to Bronze through BlackDiamond regardless of the feature flag that
            // NormalizeTier consults.
            if (status > LoyaltyStatus.BlackDiamond)
            {
                status = LoyaltyStatus.BlackDiamond;
            }
            else if (status < LoyaltyStatus.Bronze)
            {
                status = LoyaltyStatus.Bronze;
            }

            return status;
        }
    }
}
