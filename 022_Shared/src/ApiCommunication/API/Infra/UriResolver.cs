using ApiCommunication.Network;

namespace ApiCommunication.API.Infra
{
    // Full address of an RPC: its communicator's base url (or the default server's: the bootstrapper gives the stage's
    // vs_server_path) plus the method. BRITEVEX.Shared.UriResolver resolves the Main, Infrastructure and Coupon
    // communicators only; this one every communicator, as the lobby's calls need.
    public class UriResolver : IApiUriResolver
    {
        private readonly string _defaultServerUrl;

        public UriResolver(string defaultServerUrl)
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
