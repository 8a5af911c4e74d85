using System;

namespace Core.Crashes
{
    /// <summary>
    /// An application error reported with a stack trace captured by the caller (e.g. a freeze detected elsewhere),
    /// which it shows instead of the throw site's.
    /// </summary>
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
