/*
 * Exception type whose three constructors only forward to AppStackTraceException and differ in
 * where the recorded stack trace comes from.
 */
using System;
using Core.Crashes;

namespace SYDENOR.Common.Exceptions
{
    public class BalanceDesyncException : AppStackTraceException
    {
        public BalanceDesyncException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Environment.StackTrace is read here, so the stored trace is the stack of the code
        /// constructing this exception, not where inner was thrown.
        /// </summary>
        public BalanceDesyncException(string message, Exception inner)
            : base(message, inner, Environment.StackTrace)
        {
        }

        public BalanceDesyncException(string message, Exception inner, string stackTrace)
            : base(message, inner, stackTrace)
        {
        }
    }
}
