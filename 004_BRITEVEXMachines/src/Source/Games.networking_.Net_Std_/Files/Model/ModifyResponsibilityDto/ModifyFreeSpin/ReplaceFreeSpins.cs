/*
 * Subclass whose only role is its type: ResponseModifier overwrites the response's free-spin
 * counts with these values instead of adding to them.
 */
namespace BRITEVEX.Machines.Networking.Model
{
    public class ReplaceFreeSpins : ModifyFreeSpin
    {
        public ReplaceFreeSpins(int count, int modeId, double initialFsWinAmount, double freeSpinsAmount, double externalGameWonAmount = 0) : base(count, modeId, initialFsWinAmount, freeSpinsAmount, externalGameWonAmount)
        {
        }
    }
}
