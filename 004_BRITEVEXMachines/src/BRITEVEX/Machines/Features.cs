using System;

namespace BRITEVEX.Machines
{
    /// <summary>Bet parts the player may change in a machine (BetManager.SupportedFeatures).</summary>
    [Flags]
    public enum Features
    {
        Lines = 1,
        Bet = 2,
        Multiplier = 4
    }
}
