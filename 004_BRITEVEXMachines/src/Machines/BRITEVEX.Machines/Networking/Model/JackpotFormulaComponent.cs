/*
 * Flags for jackpot formula terms that combine by OR, e.g. PrizePool | TotalBet | Multiplier = 7;
 * None is 0.
 */
using System;

namespace BRITEVEX.Machines.Networking.Model
{
    [Flags]
    public enum JackpotFormulaComponent
    {
        None                = 0,
        PrizePool           = 1 << 0,
        TotalBet            = 1 << 1,
        Multiplier          = 1 << 2,
        AverageTotalBet     = 1 << 3,
        FreeSpinCount       = 1 << 4,
        Bet                 = 1 << 5
    }
}
