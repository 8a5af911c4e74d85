/*
 * An IBalance in which the display follows real changes at once, with no checks or logging.
 * SetRealBalance overwrites both values, DecreaseDelta adds the amount to the display, and
 * UpdateBalance does nothing. Display is therefore never recomputed as real minus delta, and
 * silent changes to real stay hidden until a non-silent call.
 */
using System;
using System.Diagnostics;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Balance;
using XLog;

namespace BRITEVEX.Shared.UserScore.Model
{
    public partial class OptimisticBalance : IBalance
    {
        private double _displayBalance;
        private double _realBalance;
        private double _delta;

        public double DisplayBalance => _displayBalance;
        public double RealBalance => _realBalance;
        public double Delta => _delta;

        public void SetRealBalance(double realBalance)
        {
            var prevDisplayBalance = _displayBalance;
            _realBalance = realBalance;
            _displayBalance = realBalance;
            Changed(prevDisplayBalance, _displayBalance);
        }

        public void DecreaseBalance(double delta)
        {
            var prevDisplayBalance = _displayBalance;
            _realBalance -= delta;
            _displayBalance -= delta;
            Changed(prevDisplayBalance, _displayBalance);
        }

        public void SetRealBalanceSilent(double realBalance, double delta)
        {
            _realBalance = realBalance;
            // Delta is replaced, not accumulated: calls with 100 and then 50 leave delta at 50.
            _delta = delta;
        }

        public void SetRealBalanceSilent(double realBalance)
        {
            _realBalance = realBalance;
        }

        public void DecreaseRealBalanceAndDeltaSilent(double delta)
        {
            _realBalance -= delta;
            _delta -= delta;
        }

        public void DecreaseDelta(double delta)
        {
            var prevDisplayBalance = _displayBalance;
            _delta -= delta;
            // The display rises by the amount as delta falls: display 1000 and delta 300, with
            // DecreaseDelta(100), give display 1100 and delta 200.
            _displayBalance += delta;
            Changed(prevDisplayBalance, _displayBalance);
        }

        public void UpdateBalance()
        {
        }

        public void ResetDeltaSilent()
        {
            // Only delta is cleared; the display keeps its value.
            _delta = 0;
        }

        public event Action<double, double> Changed = (a, b) => {};

        public event Action Updated = () => { };

        /// <summary>
        /// Empty, so a call here does not raise Updated, even in DEV_BUILD builds.
        /// </summary>
        [Conditional("DEV_BUILD")]
        private void OnUpdated()
        {
        }
    }
}
