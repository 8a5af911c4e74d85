/*
 * Data for a coins reward: the amount plus a label string.
 */
#pragma warning disable 1591
namespace BRITEVEX.Adventures.API.Dto.FullInfo
{
    public class CoinsRewardDataDto
    {
        public double coinsAmount;
        public string coinsLabel;
    }
}

#pragma warning restore 1591
