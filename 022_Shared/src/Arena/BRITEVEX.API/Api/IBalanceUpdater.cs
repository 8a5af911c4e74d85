/*
 * Declares an updater that reduces a balance delta over an int duration and reports each change
 * with two doubles and that duration.
 */
using System;

namespace BRITEVEX.Contracts.Balance
{
    public interface IBalanceUpdater
    {
        int Duration { get; }
        event Action<double, double, int> BalanceChanged;
        /// <summary>
        /// The default of 500 is compiled into each calling site, so changing it affects callers
        /// only after they are rebuilt.
        /// </summary>
        void DecreaseDelta(double delta, int duration = 500);
    }
}
