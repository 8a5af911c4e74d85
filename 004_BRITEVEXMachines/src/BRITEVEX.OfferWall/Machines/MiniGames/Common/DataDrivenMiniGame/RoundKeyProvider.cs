/*
 * Builds keys from the round alone, so round 3 gives "bonusRound_3" at every level.
 */
namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public class RoundKeyProvider : IRoundKeyProvider
    {
        public string GetRoundKey(int bonusLevel, int bonusRound)
        {
            return $"bonusRound_{bonusRound}";
        }
    }
}
