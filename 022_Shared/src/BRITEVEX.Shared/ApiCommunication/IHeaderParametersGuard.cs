/*
 * Decides, per RPC address, whether header parameters may be attached.
 */
using ApiCommunication.Network;

namespace BRITEVEX.Shared.ApiCommunication
{
    public interface IHeaderParametersGuard
    {
        bool IsHeaderAllowed(RpcAddress rpcAddress);
    }
}
