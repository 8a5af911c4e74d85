/*
 * Bonus payload carrying a Level Rush Rally challenge id as a string.
 */
namespace BRITEVEX.Bonuses.API.Models.LevelRushRally
{
    public class LevelRushRallyBonusInfo : BonusInfoBase
    {
        public string levelRushRallyChallengeId;
    }
}
