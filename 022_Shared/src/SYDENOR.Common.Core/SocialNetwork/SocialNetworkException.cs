/*
 * AppException carrying a SocialErrorType; the login subclass fixes the message, sets the type to
 * LoginFail and keeps the underlying failure as the inner exception.
 */
using System;
using Core;

namespace SYDENOR.Common.SocialNetwork
{
    public class SocialNetworkException : AppException
    {
        public SocialErrorType ErrorType { get; private set; }

        public SocialNetworkException(string message, Exception innerException, SocialErrorType errorType)
            : base(message, innerException)
        {
            ErrorType = errorType;
        }
    }

    public class SocialNetworkLoginException : SocialNetworkException
    {
        public SocialNetworkLoginException(Exception innerException)
            : base("Social network login failed", innerException, SocialErrorType.LoginFail)
        {
        }
    }
}
