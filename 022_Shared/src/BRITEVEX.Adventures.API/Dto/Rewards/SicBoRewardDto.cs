/*
 * SicBo reward data: the owner, the chip value and the chip count.
 */
#pragma warning disable 1591

namespace BRITEVEX.Adventures.API.Dto.Rewards
{
    public class SicBoRewardDto
    {
        public string gameOwner;
        public double chipsValue;
        public int chipsAmount;
    }
}


#pragma warning restore 1591
