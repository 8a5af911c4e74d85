using System.Net.Http;
using ApiCommunication.Network;

namespace ApiCommunication.API.Infra
{
    public interface IHttpClientConfigurator
    {
        void Configure(HttpClient client, RpcAddress rpcAddress);
    }
}
