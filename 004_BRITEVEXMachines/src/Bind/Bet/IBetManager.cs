/*
 * Read-only total bet plus an event raised when that total changes.
 */
using System;

namespace BRITEVEX.Machines.Bind
{
    public interface IBetManager
    {
        double TotalBet { get; }

        event Action TotalBetChanged;
    }
}
