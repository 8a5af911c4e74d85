/*
 * Exception for a reply body that could not be parsed, optionally wrapping the parser's exception.
 */
using System;
using Core;

namespace ApiCommunication.Exceptions
{
    public class InvalidResponseException : AppException
    {
        public InvalidResponseException(string message) : base(message)
        {
        }

        public InvalidResponseException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
