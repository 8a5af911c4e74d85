/*
 * A flags enum of powers of two, so states can combine; for example, Start|Click equals 5.
 */
using System;

namespace BRITEVEX.Machines.MiniGames.Common.DataDrivenMiniGame
{
    [Flags]
    public enum BonusGameState
    {
        None    = 0,
        Start   = 1,
        Restore = 2,
        Click   = 4,
        Finish  = 8
    }
}
