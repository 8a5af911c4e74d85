using ApiCommunication.Network;

namespace ApiCommunication.API.Infra
{
    // Full address of an RPC: its communicator's base url (or the default server's) plus the method.
    public class UriResolver : IApiUriResolver
    {
        private readonly string _defaultServerUrl;

        public UriResolver(string defaultServerUrl = "http://127.0.0.1:8080/")
        {
            _defaultServerUrl = defaultServerUrl;
        }

        public string Resolve(RpcAddress rpcAddress)
        {
            var baseUrl = rpcAddress.ServerCommunicator?.BaseUrl;
            if (string.IsNullOrEmpty(baseUrl))
                baseUrl = _defaultServerUrl;

            var method = rpcAddress.RpcMethod ?? string.Empty;
            if (baseUrl.EndsWith("/") && method.StartsWith("/"))
                return baseUrl + method.Substring(1);
            if (!baseUrl.EndsWith("/") && !method.StartsWith("/") && method.Length > 0)
                return baseUrl + "/" + method;
            return baseUrl + method;
        }
    }
}
