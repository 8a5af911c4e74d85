/*
 * Plain data holder for a player's score: level, balance, experience and level bounds, level
 * reward, and bet and bonus limits.
 */
namespace BRITEVEX.Shared.Server.Model
{
    public class ScoreInfo
    {
        public int level;
        public double balance;
        public double experience;
        public long next_level_experience;
        public long prev_level_experience;
        public double current_level_reward;
        public int max_bet;
        public int mega_bonus_up_to;
        public int special_bonus;
        public double trSocialPointsForLevelUp;
    }
}
