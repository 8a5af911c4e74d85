/*
 * Application exception type with constructors for a message and an optional inner exception.
 */
using System;

namespace Core
{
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
