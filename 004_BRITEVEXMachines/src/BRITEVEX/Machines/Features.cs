/*
 * Bit flags that combine: Lines is 1, Bet is 2, Multiplier is 4.
 */
using System;

namespace BRITEVEX.Machines
{
    [Flags]
    public enum Features
    {
        Lines = 1,
        Bet = 2,
        Multiplier = 4
    }
}
