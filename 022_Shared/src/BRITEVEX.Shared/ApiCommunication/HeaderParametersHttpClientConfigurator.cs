/*
 * Decorates another IHttpClientConfigurator. It runs the inner configuration first; then, if the
 * guard allows the RPC address, it adds every current user and session parameter to the client's
 * default request headers, so they go out on each request that client sends.
 */
using System.Collections.Generic;
using ApiCommunication.API.Infra;
using ApiCommunication.Network;
using System.Net.Http;

namespace BRITEVEX.Shared.ApiCommunication
{
    public class HeaderParametersHttpClientConfigurator : IHttpClientConfigurator
    {
        private readonly IHttpClientConfigurator _httpClientConfigurator;
        private readonly IHeaderParametersGuard _headerGuard;

        private Dictionary<string, string> _headerParameters;

        public HeaderParametersHttpClientConfigurator(IHttpClientConfigurator httpClientConfigurator, HeaderParametersConfigurator headerParametersConfigurator, IHeaderParametersGuard headerGuard)
        {
            _httpClientConfigurator = httpClientConfigurator;
            _headerGuard = headerGuard;
            _headerParameters = headerParametersConfigurator.GetHeaderParameters();

            // Keeps the reference current if ParametersChanged is raised; the dictionary passed is
            // the same instance that GetHeaderParameters returned.
            headerParametersConfigurator.ParametersChanged +=
                parameters => { _headerParameters = parameters; };
        }

        public void Configure(HttpClient client, RpcAddress rpcAddress)
        {
            _httpClientConfigurator.Configure(client, rpcAddress);

            if (_headerGuard.IsHeaderAllowed(rpcAddress))
            {
                foreach (var parameter in _headerParameters)
                {
                    client.DefaultRequestHeaders.Add(parameter.Key, parameter.Value);
                }
            }
        }
    }
}
