/*
 * Exception type in this namespace that passes both constructor forms straight to the
 * Core.AppException base.
 */
using System;

namespace SYDENOR.Common.Misc
{
    public class AppException : Core.AppException
    {
        public AppException(string message) : base(message)
        {
        }

        public AppException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
