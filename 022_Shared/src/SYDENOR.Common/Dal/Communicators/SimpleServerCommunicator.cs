/*
 * Treats the whole reply body as the payload, with no error envelope. Any failure while
 * deserializing or casting to T is wrapped in InvalidResponseException. Error replies are always
 * rejected, because there is no code to read.
 */
using System;
using ApiCommunication.Exceptions;
using ApiCommunication.Network;
using Newtonsoft.Json;

namespace SYDENOR.Common.Dal.Communicators
{
    public class SimpleServerCommunicator : ServerCommunicator
    {
        public SimpleServerCommunicator(string baseUrl = null) : base(baseUrl)
        {
        }

        public override UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate)
        {
            try
            {
                // For a value-type T, a null body fails the cast and ends up in the catch below.
                var response = (T) responseDataDelegate(typeof(T));
                return new UniformResponse<T>(response);
            }
            catch (Exception e)
            {
                // The original exception is kept as the inner exception.
                throw new InvalidResponseException("Response couldn't be deserialized", e);
            }
        }

        public override UniformResponse<T> ProcessErrorResponse<T>(
            Func<Type, object> responseDataDelegate)
        {
            throw new InvalidResponseException("Response couldn't be deserialized");
        }
    }
}
