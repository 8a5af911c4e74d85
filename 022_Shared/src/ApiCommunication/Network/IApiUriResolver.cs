namespace ApiCommunication.Network
{
    // The full address an RPC is sent to (its communicator's base url and the method), or null when it has none.
    public interface IApiUriResolver
    {
        string Resolve(RpcAddress rpcAddress);
    }
}
