/*
 * Lets callers hold back parts of the balance under string keys without changing the stored
 * balances. ReservedDelta is the sum of all reservations and is recomputed on every read. The two
 * WithoutReservedDelta values subtract it; for example, a display balance of 1000 with
 * reservations of 200 and 50 gives 750. Every operation logs its arguments and the current state
 * first. Reserve raises OnUpdated, as does a release that removes something, and ReleaseAll raises
 * it every time.
 */
using System.Collections.Generic;
using System.Linq;

namespace BRITEVEX.Shared.UserScore.Model
{
    public partial class Balance
    {
        private readonly Dictionary<string, double> _reserved = new Dictionary<string, double>();

        public double ReservedDelta => _reserved.Values.Sum();
        public double DisplayBalanceWithoutReservedDelta => _displayBalance - ReservedDelta;
        public double RealBalanceWithoutReservedDelta => _realBalance - ReservedDelta;

        public void IncreaseBalance(double coins)
        {
            Log.Debug($"IncreaseBalance(double coins = {coins:F2}). {PrintState()}");
            // The check runs before any change, so the coins are checked before either balance
            // moves.
            AssertDeltaMoreThanZero(coins);
            var displayBalance = _displayBalance;
            _realBalance += coins;
            _displayBalance += coins;
            // Changed receives the display balance before and after the increase, for example 1000
            // and 1100 for 100 coins.
            Changed(displayBalance, _displayBalance);
        }

        public void ReserveBalance(string key, double value)
        {
            Log.Debug($"ReserveBalance(string key = {key}, double value = {value:F2}). {PrintState()}");
            // Reserving under an existing key replaces its amount rather than adding to it.
            _reserved[key] = value;
            OnUpdated();
        }

        public void ReleaseBalance(string key)
        {
            Log.Debug($"ReleaseBalance(string key = {key}). {PrintState()}");
            // Releasing a key that is not present changes nothing and raises no update.
            if (_reserved.Remove(key))
            {
                OnUpdated();
            }
        }

        public void ReleaseAll()
        {
            Log.Debug($"ReleaseAll(). {PrintState()}");
            _reserved.Clear();
            // OnUpdated is raised even when there was nothing reserved.
            OnUpdated();
        }
    }
}
