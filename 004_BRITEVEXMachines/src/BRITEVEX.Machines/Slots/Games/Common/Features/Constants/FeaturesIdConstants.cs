/*
 * Feature id constants that alias the matching values in CommonConstants.
 */
namespace BRITEVEX.Machines.Slots.Games.Common.Features.Constants
{
    public static class FeaturesIdConstants
    {
        public const string ReelsJackpot = CommonConstants.ReelsJackpotFeatureId;

        public const string WinLines = CommonConstants.WinLinesFeatureId;
    }
}
