/*
 * Produces a string key for a given bonus level and round.
 */
namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    public interface IRoundKeyProvider
    {
        string GetRoundKey(int bonusLevel, int bonusRound);
    }
}
