/*
 * Immutable reward amounts with a share token; Empty holds zeros and an empty token, but it is a
 * non-readonly static field.
 */
namespace BRITEVEX.Contracts.UserInfo
{
    public class LevelUpRewards
    {
        public readonly double Coins;
        public readonly int ClubPoints;
        public readonly string ShareToken;

        public static LevelUpRewards Empty = new LevelUpRewards(0, 0, string.Empty);

        public LevelUpRewards(double coins, int clubPoints, string shareToken)
        {
            Coins = coins;
            ClubPoints = clubPoints;
            ShareToken = shareToken;
        }
    }
}
