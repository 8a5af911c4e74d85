/*
 * Bonus payload carrying a level-up challenge id as a string.
 */
namespace BRITEVEX.Bonuses.API.Models.LevelRush
{
    public class LevelRushBonusInfo : BonusInfoBase
    {
        public string levelUpChallengeId;
    }
}
