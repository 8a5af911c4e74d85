/*
 * Exception carrying response text as its message.
 */
using Core;

namespace ApiCommunication.Exceptions
{
    public class BadResponseException : AppException
    {
        public BadResponseException(string responseString) : base(responseString)
        {
        }
    }
}
