/*
 * Cards reward data, holding only a package id.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class CardsRewardDto
    {
        public long packageId;
    }
}


#pragma warning restore 1591
