/*
 * Shows the balance model's display balance, real balance, reserved delta and delta as four debug
 * lines, and redraws them when the balance raises Updated. All four lines share one color: info
 * when real balance equals display balance plus delta within 0.01, otherwise warning. The
 * constructor registers the lines, draws them once and subscribes, and Dispose unsubscribes and
 * then removes the lines.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common.DebugInfo;
using SYDENOR.Common.Utils;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.TextResources;

namespace BRITEVEX.Arena.Dev
{
	public class DebugBalanceService: IDebugService
	{
        private readonly IDebugDisplay _debugDisplay;
        private readonly IBalance _balance;

        private readonly TextDebugLine _lineDisplayBalance;
        private readonly TextDebugLine _lineRealBalance;
        private readonly TextDebugLine _reservedDelta;
        private readonly TextDebugLine _lineDelta;

        public DebugBalanceService(IDebugDisplay debugDisplay, IBalance balance)
        {
            _debugDisplay = debugDisplay;
            _balance = balance;
            _lineDisplayBalance = new TextDebugLine(30, string.Empty, DebugLine.DebugColors.InfoColor, 1);
            _lineRealBalance = new TextDebugLine(29, string.Empty, DebugLine.DebugColors.InfoColor, 1);
            _reservedDelta = new TextDebugLine(27, string.Empty, DebugLine.DebugColors.InfoColor, 1);
            _lineDelta = new TextDebugLine(28, string.Empty, DebugLine.DebugColors.InfoColor, 1);
            _debugDisplay.AddLine(_lineDisplayBalance);
            _debugDisplay.AddLine(_lineRealBalance);
            _debugDisplay.AddLine(_reservedDelta);
            _debugDisplay.AddLine(_lineDelta);
            // Drawn once here so the lines hold current values before any Updated event arrives.
            OnBalanceUpdated();
            Subscribe();
        }

        private void OnBalanceUpdated()
        {
            // Example: real 100, display 90 and delta 10 leave 0, so the color is info; with delta
            // 9.5 the 0.5 mismatch turns all four lines to warning.
            var color = (_balance.RealBalance - _balance.DisplayBalance - _balance.Delta).IsInsignificant(0.01) ?
                            DebugLine.DebugColors.InfoColor : DebugLine.DebugColors.WarningColor;        
            _lineDisplayBalance.Change("DisplayBalance: " + GetFormattedBalance(_balance.DisplayBalance), color);
            _lineRealBalance.Change("RealBalance: " + GetFormattedBalance(_balance.RealBalance), color);
            _reservedDelta.Change("ReservedDelta: " + GetFormattedBalance(_balance.ReservedDelta), color);
            _lineDelta.Change("Delta: " + GetFormattedBalance(_balance.Delta), color);
        }

        public string GetFormattedBalance(double balance)
        {
            // Below 10,000,000 the fraction is floored, so 1234.9 shows as 1234; from 10,000,000
            // up the value is rounded half away from zero, so 12,345,678.5 becomes 12,345,679, and
            // is then comma-separated.
            return balance < 10000000
                ? Math.Floor(balance).ToString(AppResources.CoinsBalanceFormat, CultureInfo.InvariantCulture)
                : Math.Round(balance, MidpointRounding.AwayFromZero).ToCommaSeparatedString();
        }

		public void Dispose()
		{
		    Unsubscribe();
		    _debugDisplay.RemoveLine(_lineDisplayBalance);
		    _debugDisplay.RemoveLine(_lineRealBalance);
		    _debugDisplay.RemoveLine(_reservedDelta);
		    _debugDisplay.RemoveLine(_lineDelta);
		}

	    /// <summary>
	    /// The compiler drops calls to Subscribe and Unsubscribe unless DEV_BUILD is defined, so
	    /// other builds never redraw the lines after the constructor's first draw.
	    /// </summary>
	    [Conditional("DEV_BUILD")]
		private void Subscribe()
		{
            _balance.Updated += OnBalanceUpdated;
		}

	    [Conditional("DEV_BUILD")]
		private void Unsubscribe()
		{
            _balance.Updated -= OnBalanceUpdated;
		}
	}
}
