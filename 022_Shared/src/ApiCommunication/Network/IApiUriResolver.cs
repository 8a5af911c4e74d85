/*
 * Turns an RPC address into the full request URI.
 */
namespace ApiCommunication.Network
{
    public interface IApiUriResolver
    {
        string Resolve(RpcAddress rpcAddress);
    }
}
