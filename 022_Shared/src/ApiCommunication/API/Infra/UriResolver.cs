/*
 * Joins a base URL and an address's method with exactly one slash between them. It uses the
 * communicator's BaseUrl, or the default when that is null or empty. Examples: x and m give x/m,
 * x/ and /m give x/m, and x and empty give x.
 */
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra
{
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
