/*
 * Implements IPaymentLogger by forwarding each log level to one XLog logger named "Payments". Each
 * level has two overloads. One passes the message and an optional exception straight through. The
 * other builds the message with String.Format before logging and drops any exception.
 */
using InAppPurchases;
using BRITEVEX.Shared.Logging;
using System;
using XLog;
using Logger = XLog.Logger;

namespace BRITEVEX.Shared.Payments.Service
{
    public class PaymentLogger : IPaymentLogger
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("Payments");
        
        /// <summary>
        /// A call with a message and a single Exception binds to this overload rather than the
        /// params one, because C# prefers the exact Exception match.
        /// </summary>
        public void Trace(string message, Exception ex = null)
        {
            Log.Trace(message, ex);
        }

        /// <summary>
        /// String.Format throws FormatException when a placeholder index has no matching argument,
        /// for example "{1}" with one argument, and literal braces must be doubled.
        /// </summary>
        public void Trace(string message, params object[] ps)
        {
            Log.Trace(String.Format(message, ps));
        }

        public void Debug(string message, Exception ex = null)
        {
            Log.Debug(message, ex);
        }

        public void Debug(string message, params object[] ps)
        {
            Log.Debug(String.Format(message, ps));
        }

        public void Info(string message, Exception ex = null)
        {
            Log.Info(message, ex);
        }

        public void Info(string message, params object[] ps)
        {
            Log.Info(String.Format(message, ps));
        }

        public void Warn(string message, Exception ex = null)
        {
            Log.Warn(message, ex);
        }

        public void Warn(string message, params object[] ps)
        {
            Log.Warn(String.Format(message, ps));
        }

        public void Error(string message, Exception ex = null)
        {
            Log.Error(message, ex);
        }

        public void Error(string message, params object[] ps)
        {
            Log.Error(String.Format(message, ps));
        }

        public void Fatal(string message, Exception ex = null)
        {
            Log.Fatal(message, ex);
        }

        public void Fatal(string message, params object[] ps)
        {
            Log.Fatal(String.Format(message, ps));
        }
    }
}
