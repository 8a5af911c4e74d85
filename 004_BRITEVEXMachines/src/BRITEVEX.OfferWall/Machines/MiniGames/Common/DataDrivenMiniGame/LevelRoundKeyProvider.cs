/*
 * Builds keys from both level and round; for example, level 2, round 3 gives
 * "bonusLevel_2_bonusRound_3".
 */
namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class LevelRoundKeyProvider : IRoundKeyProvider
    {
        public string GetRoundKey(int bonusLevel, int bonusRound)
        {
            return $"bonusLevel_{bonusLevel}_bonusRound_{bonusRound}";
        }
    }
}
