/*
 * Application exception whose two constructors pass the message, and optionally an inner
 * exception, straight to AppException.
 */
using System;
using Core;

namespace SYDENOR.Common
{

    public class ServicePopupException : AppException
    {
        public ServicePopupException(string message)
            : base(message)
        {
        }

        public ServicePopupException(string message, Exception inner)
            : base(message, inner)
        { }
    }
}
