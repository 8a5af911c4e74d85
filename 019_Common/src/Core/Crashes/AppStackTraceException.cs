/*
 * Lets an AppException report a supplied stack trace string, falling back to the runtime trace
 * when none was given.
 */
using System;

namespace Core.Crashes
{
    public class AppStackTraceException : AppException
    {
        private readonly string _stackTrace;

        public AppStackTraceException(string message) : base(message)
        {
        }

        public AppStackTraceException(string message, Exception innerException, string stackTrace) : base(message, innerException)
        {
            _stackTrace = stackTrace;
        }

        public override string StackTrace => _stackTrace ?? base.StackTrace;
    }
}
