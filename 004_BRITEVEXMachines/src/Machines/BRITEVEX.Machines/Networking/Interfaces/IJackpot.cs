/*
 * Jackpot prize lookups by jackpot id, each offered as won and accumulative, for both the current
 * and the previous state.
 */
using BRITEVEX.Machines.Networking.Model;

namespace BRITEVEX.Machines.Networking.Interfaces
{
    public interface IJackpot
    {
        JackpotPrize GetCurrentWonJackpotPrize(int jackpotId);
        
        JackpotPrize GetCurrentAccumulativeJackpotPrize(int jackpotId);
        
        JackpotPrize GetPreviousWonJackpotPrize(int jackpotId);
        
        JackpotPrize GetPreviousAccumulativeJackpotPrize(int jackpotId);
    }
}
