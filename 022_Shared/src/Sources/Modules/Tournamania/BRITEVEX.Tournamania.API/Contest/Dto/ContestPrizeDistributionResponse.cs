/*
 * Lists prize tiers, each pairing a from–to span with a prize amount.
 */
namespace BRITEVEX.Tournamania.API.Contest.Dto
{
    public class ContestPrizeDistributionResponse
    {
        public PrizeDistribution[] prizeDistribution;
    }

    public class PrizeDistribution
    {
        public int from;
        public int to;
        public double prize;
    }
}
