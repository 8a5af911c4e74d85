/*
 * Shorthand for MakeRequest that forwards its arguments unchanged with no query function. A null
 * requestParams becomes default parameters in RequestConveyor.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra.Conveyor
{
    public static class RequestConveyorNamedExtensions
    {
        public static Task<T> MakeRequest<T>(this IRequestConveyor requestConveyor, RpcAddress request, Func<object> E,
            RequestExecutionParams requestParams = null, string contentType = RequestContentType.Encoded) where T : class
        {
            return requestConveyor.MakeRequest<T>(request, E, requestParams, null, contentType);
        }
    }
}
