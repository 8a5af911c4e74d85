/*
 * Gives OptimisticBalance the same keyed reservations as Balance. ReservedDelta is recomputed on
 * every read, and the WithoutReservedDelta values subtract it from the stored balances. Unlike
 * Balance, nothing is logged, the increase amount is not checked, and reserving or releasing does
 * not raise OnUpdated. Only IncreaseBalance notifies, through Changed.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.UserScore.Model
{
    public partial class OptimisticBalance
    {
        private readonly Dictionary<string, double> _reserved = new Dictionary<string, double>();

        public double ReservedDelta => _reserved.Values.Sum();
        public double DisplayBalanceWithoutReservedDelta => _displayBalance - ReservedDelta;
        public double RealBalanceWithoutReservedDelta => _realBalance - ReservedDelta;

        public void IncreaseBalance(double coins)
        {
            var prevDisplayBalance = _displayBalance;
            _realBalance += coins;
            _displayBalance += coins;
            Changed(prevDisplayBalance, _displayBalance);
        }

        public void ReserveBalance(string key, double value)
        {
            // Reserving under an existing key replaces its amount; nobody is notified of the
            // change.
            _reserved[key] = value;
        }

        public void ReleaseBalance(string key)
        {
            // Removing a key that is not present does nothing.
            _reserved.Remove(key);
        }

        public void ReleaseAll()
        {
            _reserved.Clear();
        }
    }
}
