/*
 * Builds a new HttpClientHandler on each Create call and lets the injected configurator adjust it
 * before returning it.
 */
using System.Net.Http;
using ApiCommunication.Http;

namespace Core.Http
{
    public class HttpClientHandlerFactory : IHttpMessageHandlerFactory
    {
        private readonly IHttpClientHandlerConfigurator _configurator;

        public HttpClientHandlerFactory(IHttpClientHandlerConfigurator configurator)
        {
            _configurator = configurator;
        }

        public HttpMessageHandler Create()
        {
            var handler = new HttpClientHandler();
            _configurator.Configure(handler);
            return handler;
        }
    }
}
