/*
 * Applies settings to a newly created HttpClientHandler.
 */
using System.Net.Http;

namespace Core.Http
{
    public interface IHttpClientHandlerConfigurator
    {
        void Configure(HttpClientHandler handler);
    }
}
