using System;

namespace ApiCommunication.Exceptions
{
    public class BadResponseException : Exception
    {
        public BadResponseException(string responseString) : base(responseString)
        {
        }
    }
}
