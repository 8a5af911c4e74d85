using System;

namespace Core
{
    /// <summary>
    /// Base of the application's own errors: callers catch it to tell expected failures from bugs.
    /// </summary>
    public class AppException : Exception
    {
        public AppException(string message) : base(message)
        {
        }

        public AppException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
