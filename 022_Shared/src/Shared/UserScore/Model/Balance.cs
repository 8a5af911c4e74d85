/*
 * Tracks coins as a real value and a display value. A pending delta is the part of real not yet
 * shown, so display is normally real minus delta. Silent methods change real or delta without
 * touching display or raising Changed. SetRealBalance, DecreaseDelta and UpdateBalance later
 * recompute display and raise Changed with the old and new values. Failed checks log, report a
 * desync command and carry on, so invalid inputs still take effect.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using SYDENOR.Common.Utils;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Analytics.ExtraExceptions;
using XLog;

namespace BRITEVEX.Shared.UserScore.Model
{
    public partial class Balance : IBalance
    {
        private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(Balance)}");
        private readonly ICommandFactory _commandFactory;

        private double _displayBalance;
        private double _realBalance;
        /// <summary>
        /// The part of the real balance withheld from display; the checks expect it to stay at or
        /// above zero.
        /// </summary>
        private double _delta;

        public Balance(ICommandFactory commandFactory)
        {
            _commandFactory = commandFactory;
        }

        public double DisplayBalance => _displayBalance;
        public double RealBalance => _realBalance;
        public double Delta => _delta;

        /// <summary>
        /// No-op initial handlers let Changed and Updated be invoked directly without null checks.
        /// </summary>
        public event Action<double, double> Changed = (a, b) => {};
        public event Action Updated = () => { };

        public void SetRealBalance(double realBalance)
        {
            Log.Debug($"SetRealBalance (double realBalance = {realBalance:F2}). {PrintState()}");
            var displayBalance = _displayBalance;
            _realBalance = realBalance;
            // For example, real 1000 with delta 200 gives display 800, and Changed reports the
            // display captured before the update.
            _displayBalance = _realBalance - _delta;
            AssertDisplayBalanceNotNegative();
            Changed(displayBalance, _displayBalance);
        }

        /// <summary>
        /// Spending lowers real and display by the same amount and leaves delta alone: real 1000
        /// and display 800, spending 50, give 950 and 750.
        /// </summary>
        public void DecreaseBalance(double delta)
        {
            Log.Debug($"DecreaseBalance(double delta = {delta:F2}). {PrintState()}");
            AssertDeltaMoreThanZero(delta);
            var displayBalance = _displayBalance;
            _realBalance -= delta;
            _displayBalance -= delta;
            Changed(displayBalance, _displayBalance);
        }

        /// <summary>
        /// Delta accumulates: starting from real 1000, delta 0 and display 1000, a call with (1300,
        /// 300) leaves display at 1000 until a later recompute.
        /// </summary>
        public void SetRealBalanceSilent(double realBalance, double delta)
        {
            Log.Debug($"SetRealBalanceSilent(double realBalance = {realBalance:F2}, double delta = {delta:F2}). {PrintState()}");
            AssertDeltaMoreThanZero(delta);
            _realBalance = realBalance;
            _delta += delta;
        }

        /// <summary>
        /// Changes only real. The next UpdateBalance or SetRealBalance then shows the difference.
        /// </summary>
        public void SetRealBalanceSilent(double realBalance)
        {
            Log.Debug($"SetRealBalanceSilent(double realBalance = {realBalance:F2}). {PrintState()}");
            _realBalance = realBalance;
        }

        /// <summary>
        /// Real and delta drop equally, so real minus delta, and with it the display, is unchanged.
        /// </summary>
        public void DecreaseRealBalanceAndDeltaSilent(double delta)
        {
            Log.Debug($"DecreaseRealBalanceAndDeltaSilent(double delta = {delta:F2}). {PrintState()}");
            AssertDeltaMoreThanZero(delta);
            AssertDecreasedDeltaNotNegative(delta);
            _realBalance -= delta;
            _delta -= delta;
        }

        public void DecreaseDelta(double delta)
        {
            Log.Debug($"DecreaseDelta(double delta = {delta:F2}). {PrintState()}");
            AssertDeltaMoreThanZero(delta);
            AssertDecreasedDeltaNotNegative(delta);

            // The previous value is recomputed as real minus delta, not taken from
            // _displayBalance. It can differ after a silent real-balance change.
            var displayBalance = _realBalance - _delta;
            _delta -= delta;
            // For example, real 1300 with delta 300, revealing 100, leaves delta 200 and display
            // 1100, and Changed reports (1000, 1100).
            _displayBalance = _realBalance - _delta;
            AssertDisplayBalanceNotNegative();
            Changed(displayBalance, _displayBalance);
        }

        public void UpdateBalance()
        {
            Log.Debug($"UpdateBalance(). {PrintState()}");
            var displayBalance = _displayBalance;
            // Raises Changed even when the recomputed display equals the old one.
            _displayBalance = _realBalance - _delta;
            AssertDisplayBalanceNotNegative();
            Changed(displayBalance, _displayBalance);
        }

        public void ResetDeltaSilent()
        {
            Log.Debug($"ResetDeltaSilent(). {PrintState()}");
            _delta = 0.0d;
            // The display jumps to real without raising Changed.
            _displayBalance = _realBalance;
            AssertDisplayBalanceNotNegative();
        }
        
        private void AssertDeltaMoreThanZero(double delta)
        {
            // Rejects negative values and values IsInsignificant treats as zero, but only by
            // reporting; the caller's operation still proceeds.
            if (delta.IsInsignificant() || delta < 0)
            {
                var message = $"delta = {delta} <= 0.0";
                Log.Error(message);
                _commandFactory.Get<ReportBalanceDesyncExceptionCommand>()
                    .Execute(string.Empty, string.Empty, delta.ToString(CultureInfo.InvariantCulture), string.Empty);
            }
        }

        private void AssertDecreasedDeltaNotNegative(double delta)
        {
            var newDelta = _delta - delta;
            // A result below zero by an insignificant amount passes. A real shortfall breaks into
            // an attached debugger and is then reported.
            if (!newDelta.IsInsignificant() && newDelta < 0)
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                var message = $"_delta - delta = {_delta - delta} < 0.0";
                Log.Error(message);
                _commandFactory.Get<ReportBalanceDesyncExceptionCommand>()
                    .Execute(string.Empty, string.Empty, delta.ToString(CultureInfo.InvariantCulture), string.Empty);
            }
        }

        private void AssertCurrentDeltaIsZero(string assertFailMessage)
        {
            if (!_delta.IsInsignificant())
            {
                if (Debugger.IsAttached)
                {
                    Debugger.Break();
                }
                Log.Warn(assertFailMessage);
            }
        }

        private void AssertDisplayBalanceNotNegative()
        {
            // Negative values within the IsInsignificant tolerance are accepted, so rounding noise
            // is not reported.
            if (!_displayBalance.IsInsignificant() && _displayBalance < 0)
            {
                var message = $"DisplayBalance = {_displayBalance} < 0.0";
                Log.Error(message);
                _commandFactory.Get<ReportBalanceDesyncExceptionCommand>()
                    .Execute(_displayBalance.ToString(CultureInfo.InvariantCulture), string.Empty, string.Empty,
                        string.Empty);
            }
        }

        private string PrintState() => $"Delta = {_delta:F2}, RealBalance = {_realBalance:F2}, DisplayBalance = {_displayBalance:F2}";

        /// <summary>
        /// Calls are removed unless DEBUG is defined. The method only breaks into an attached
        /// debugger and throws nothing.
        /// </summary>
        [Conditional("DEBUG")]
        private void ThrowInDebug(string message)
        {
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }

        /// <summary>
        /// Calls are removed unless DEV_BUILD is defined, so Updated is raised through this method
        /// only in such builds.
        /// </summary>
        [Conditional("DEV_BUILD")]
        private void OnUpdated()
        {
            Updated();
        }
    }
}
