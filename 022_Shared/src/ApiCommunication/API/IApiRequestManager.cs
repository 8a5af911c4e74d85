/*
 * Contract for one RPC call returning an ApiResponse; RequestConveyor reaches the transport only
 * through it.
 */
using System;
using System.Threading.Tasks;
using ApiCommunication.Network;

namespace ApiCommunication.API
{
    public interface IApiRequestManager
    {
        Task<ApiResponse<T>> MakeRequest<T>(RpcAddress rpcAddress, object request, bool ignoreErrorCodes,
            long[] allowedErrorCodes, Func<object, string> createQuery, string mediaType);
    }
}
