/*
 * Parses replies for one server through a function that deserializes the body into a requested
 * type. BaseUrl feeds URI resolution and Name feeds RpcAddress.ToString.
 */
using System;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Communicators
{
    public interface IServerCommunicator
    {
        UniformResponse<T> ProcessResponse<T>(Func<Type, object> responseDataDelegate);

        UniformResponse<T> ProcessErrorResponse<T>(Func<Type, object> responseDataDelegate);

        bool SupportsErrorResponse { get; }

        string Name { get; }

        string BaseUrl { get; }
    }
}
