/*
 * When an address has NoCache set, makes the client send no-cache and no-store Cache-Control
 * headers; otherwise leaves the client unchanged.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace ApiCommunication.API.Infra
{
    public class CacheControlHttpClientConfigurator : IHttpClientConfigurator
    {
        public void Configure(HttpClient client, RpcAddress rpcAddress)
        {
            if (rpcAddress.NoCache)
                client.DefaultRequestHeaders.CacheControl = new CacheControlHeaderValue { NoCache = true, NoStore = true };
        }
    }
}
