/*
 * Reports a balance mismatch by logging a formatted message and sending a balance-desync event
 * with the same values plus the machine id. The arguments are already strings and are passed
 * through unchanged. For example, values "100", "90" and "10" give the message "Current balance:
 * 100 Real balance: 90 Delta: 10". The event is sent with the flag false.
 */
using System;
using EventStreaming;
using Core.Crashes;
using XLog;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Analytics.ExtraExceptions
{
    public class ReportBalanceDesyncExceptionCommand
    {
        private readonly Lazy<IExceptionReporter> _exceptionReporter;
        private readonly IEventStreaming _eventStreaming;

        private const string MessageFormat = "Current balance: {0} Real balance: {1} Delta: {2}";
        private static readonly Logger Log = LogManager.Default.GetLogger("ReportBalanceDesyncExceptionCommand");

        public ReportBalanceDesyncExceptionCommand(Lazy<IExceptionReporter> exceptionReporter, IEventStreaming eventStreaming)
        {
            _exceptionReporter = exceptionReporter;
            _eventStreaming = eventStreaming;
        }

        public void Execute(string currentBalance, string realBalance, string delta, string machineId)
        {
            var exceptionString = String.Format(MessageFormat, currentBalance, realBalance, delta);
            Log.Info("Balance desync was thrown with message: " + exceptionString);
            _eventStreaming.SendEvent(ES.BalanceDesyncEvent(currentBalance, realBalance, delta, machineId), false);
        }
    }
}
