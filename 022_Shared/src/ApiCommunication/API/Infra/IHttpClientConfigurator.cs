/*
 * Adjusts an HttpClient for one address before a request.
 */
using System.Net.Http;

namespace ApiCommunication.API.Infra
{
    public interface IHttpClientConfigurator
    {
        void Configure(HttpClient client, RpcAddress rpcAddress);
    }
}
