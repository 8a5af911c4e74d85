/*
 * Blocks header parameters for requests bound to CDN hosts. It resolves the RPC address to a URL
 * and returns false when that URL contains, as a substring, any host string read once from the
 * cdn:hosts config array.
 */
using System.Linq;
using ApiCommunication.Network;
using DynamicConfig;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class CdnHeaderParametersGuard : IHeaderParametersGuard
    {
        private readonly IApiUriResolver _uriResolver;
        private readonly string[] _cdnHosts;

        public CdnHeaderParametersGuard(IDynamicConfig dynamicConfig, IApiUriResolver uriResolver)
        {
            _uriResolver = uriResolver;
            _cdnHosts = dynamicConfig.GetArrayOf<string>("cdn:hosts");
        }

        public bool IsHeaderAllowed(RpcAddress rpcAddress)
        {
            var url = _uriResolver.Resolve(rpcAddress);

            // An address that resolves to no URL gets headers by default.
            if (url == null)
            {
                return true;
            }

            return !_cdnHosts.Any(x => url.Contains(x));
        }
    }
}
