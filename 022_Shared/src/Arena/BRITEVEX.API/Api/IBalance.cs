/*
 * Describes a coin balance with separate real and display values, a pending delta, and
 * string-keyed reservations, whose totals the WithoutReservedDelta properties report without the
 * reserved part.
 */
using System;

namespace BRITEVEX.Contracts.Balance
{
    public interface IBalance
    {
        event Action<double, double> Changed;
        /// <summary>
        /// Marked Obsolete, so any use of Updated produces a compiler warning; Changed passes two
        /// doubles to its handlers.
        /// </summary>
        [Obsolete("Don't use in production code")]
        event Action Updated;
        double DisplayBalance { get; }
        double RealBalance { get; }
        double ReservedDelta { get; }
        double DisplayBalanceWithoutReservedDelta { get; }
        double RealBalanceWithoutReservedDelta { get; }
        double Delta { get; }
        void SetRealBalance(double realBalance);
        void DecreaseBalance(double delta);
        void IncreaseBalance(double coins);
        /// <summary>
        /// One overload takes an explicit delta alongside the new real balance and the other takes
        /// the balance alone, so the caller chooses whether to pass a delta.
        /// </summary>
        void SetRealBalanceSilent(double realBalance, double delta);
        void SetRealBalanceSilent(double realBalance);
        void DecreaseDelta(double delta);
        void UpdateBalance();
        void ResetDeltaSilent();
        /// <summary>
        /// Reservations are keyed by string, so ReleaseBalance frees one key at a time while
        /// ReleaseAll takes no key.
        /// </summary>
        void ReserveBalance(string key, double value);
        void ReleaseBalance(string key);
        void ReleaseAll();
    }
}
