/*
 * Exception type that only forwards its three constructors to AppStackTraceException.
 */
using System;
using Core.Crashes;

namespace SYDENOR.Common.Exceptions
{
    public class LowMemoryWarningException : AppStackTraceException
    {
        public LowMemoryWarningException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The trace comes from Environment.StackTrace at construction time, so it shows the
        /// creating code's stack rather than the inner exception's origin.
        /// </summary>
        public LowMemoryWarningException(string message, Exception inner)
            : base(message, inner, Environment.StackTrace)
        {
        }

        public LowMemoryWarningException(string message, Exception inner, string stackTrace)
            : base(message, inner, stackTrace)
        {
        }
    }
}
