/*
 * Reward info as received; skuId starts at -1 unless set.
 */
namespace BRITEVEX.SlotoCards.API.Model
{
    public class AceRewardInfoDto
    {
        public string gameId;
        public double skuValue;
        public int skuId = -1;
    }
}
