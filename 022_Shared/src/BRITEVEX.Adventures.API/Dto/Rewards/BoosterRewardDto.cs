/*
 * Data shared by the booster reward SKUs, holding only a duration.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class BoosterRewardDto
    {
        public long duration;
    }
}

#pragma warning restore 1591
