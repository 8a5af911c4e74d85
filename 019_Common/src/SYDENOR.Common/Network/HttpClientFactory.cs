/*
 * Builds HttpClient instances over a handler chain. The innermost handler comes from the handler
 * factory, or is a plain HttpClientHandler when there is none; it goes through the proxy
 * configurator and is then wrapped by each delegating factory's handler. The settings provider's
 * timeout is applied to the client when one is set. With the one-argument constructor, no wrappers
 * or timeout apply.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using ApiCommunication.Http;
using Core.Http;

namespace SYDENOR.Common.Network
{
    public class HttpClientFactory
    {
        private readonly IProxyConfigurator _proxyConfigurator;
        private readonly IHttpMessageHandlerFactory _handlerFactory;
        private readonly IHttpSettingsProvider _settingsProvider;
        private readonly IDelegatingHandlerFactory[] _delegatingHandlerFactories;

        public HttpClientFactory(IProxyConfigurator proxyConfigurator)
        {
            _proxyConfigurator = proxyConfigurator;
        }

        public HttpClientFactory(IProxyConfigurator proxyConfigurator, IHttpMessageHandlerFactory handlerFactory,
            IHttpSettingsProvider settingsProvider, IEnumerable<IDelegatingHandlerFactory> delegatingHandlerFactories)
            : this(proxyConfigurator)
        {
            _handlerFactory = handlerFactory;
            _settingsProvider = settingsProvider;
            // A null factory sequence becomes an empty array here; only the one-argument
            // constructor leaves the field null.
            _delegatingHandlerFactories = delegatingHandlerFactories?.ToArray() ?? new IDelegatingHandlerFactory[0];
        }

        public HttpClient Create()
        {
            return WithSettings(new HttpClient(GetHandler()));
        }

        /// <summary>
        /// The passed handler becomes the outermost handler; its InnerHandler is replaced by a
        /// freshly built chain.
        /// </summary>
        public HttpClient Create(DelegatingHandler handler)
        {
            handler.InnerHandler = GetHandler();
            return WithSettings(new HttpClient(handler));
        }

        /// <summary>
        /// Subclasses may override this to supply another handler; the default builds a new chain
        /// on each call.
        /// </summary>
        protected virtual HttpMessageHandler GetHandler()
        {
            return CreateHandler();
        }

        protected HttpMessageHandler CreateHandler()
        {
            var handler = _proxyConfigurator.Configure(_handlerFactory != null ? _handlerFactory.Create() : new HttpClientHandler());
            if (_delegatingHandlerFactories == null)
                return handler;
            // Walks the factories from last to first so that the first factory ends up outermost:
            // for [A, B], B wraps the base handler, then A wraps B, and requests pass through A,
            // then B, then the base.
            for (var i = _delegatingHandlerFactories.Length - 1; i >= 0; i--)
            {
                var outer = _delegatingHandlerFactories[i].Create();
                outer.InnerHandler = handler;
                handler = outer;
            }
            return handler;
        }

        private HttpClient WithSettings(HttpClient client)
        {
            if (_settingsProvider != null)
            {
                var timeout = _settingsProvider.GetHttpSettings().HttpTimeout;
                // A zero or negative timeout leaves HttpClient's own default in place.
                if (timeout > System.TimeSpan.Zero)
                    client.Timeout = timeout;
            }
            return client;
        }
    }
}
