using System.Net.Http;

namespace SYDENOR.Common.Network
{
    /// <summary>Makes HttpClients whose handlers go through the configured proxy.</summary>
    public class HttpClientFactory
    {
        private readonly IProxyConfigurator _proxyConfigurator;

        public HttpClientFactory(IProxyConfigurator proxyConfigurator)
        {
            _proxyConfigurator = proxyConfigurator;
        }

        public HttpClient Create()
        {
            return new HttpClient(GetHandler());
        }

        /// <summary>A client sending through <paramref name="handler"/>, which passes on to the proxied handler.</summary>
        public HttpClient Create(DelegatingHandler handler)
        {
            handler.InnerHandler = GetHandler();
            return new HttpClient(handler);
        }

        protected virtual HttpMessageHandler GetHandler()
        {
            return _proxyConfigurator.Configure(new HttpClientHandler());
        }
    }
}
