/*
 * Plain data object for one stamp card. goldItemRewardAmount starts at -1 rather than 0 and stays
 * there unless something sets it.
 */
namespace BRITEVEX.StampCards.Api.Dto
{
    public class StampCardDto
    {
        public long skuId;

        public int targetStampsCount;

        public int reachedStampsCount;

        public long expireIn;

        public double bonusMultiplier;

        public string[] stampTypes;

        public double rewardAmount;

        public StampMiniGameDto currentGame;

        public string gameId;
        
        public double goldItemRewardAmount = -1;
    }
}
