/*
 * Builds HTTP clients that can slow every request down. If the flag is set when a handler is
 * created, the base handler is wrapped so that each response is held back before it is returned.
 */
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using SYDENOR.Common.Log;
using SYDENOR.Common.Network;

namespace BRITEVEX.Arena
{
    public class HttpClientFactoryWithDelayOption : HttpClientFactory
    {
        /// <summary>
        /// Read only inside GetHandler, so it affects only handlers created after it changes.
        /// </summary>
        public bool Delay;

        public HttpClientFactoryWithDelayOption(IProxyConfigurator proxyConfigurator) : base(proxyConfigurator)
        {
        }

        protected override HttpMessageHandler GetHandler()
        {
            if (Delay)
            {
                return new HttpClientHandlerWithDelay(base.GetHandler());
            }

            return base.GetHandler();
        }

        private class HttpClientHandlerWithDelay : DelegatingHandler
        {
            private const int SlowDownTimes = 5;

            public HttpClientHandlerWithDelay(HttpMessageHandler innerHandler) : base(innerHandler)
            {
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, 
                CancellationToken cancellationToken)
            {
                var stopwatch = Stopwatch.StartNew();
                var response = await base.SendAsync(request, cancellationToken);
                stopwatch.Stop();

                // For example, a request that took 200 ms is followed by a 1000 ms wait, about
                // 1200 ms in all; cancelling the token during the wait throws instead of returning
                // the response.
                await Task.Delay((int) stopwatch.ElapsedMilliseconds * SlowDownTimes, cancellationToken);
                return response;
            }
        }
    }
}
