/*
 * An HTTP message handler that serves GET requests from the CacheManager and stores successful GET
 * responses in it. Non-GET requests pass straight through. With forceReload set, reads from the
 * cache are skipped but writes still happen. After a fresh response is stored, its content is
 * replaced by an in-memory copy that carries the original content headers, because the original
 * stream has already been read.
 */
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace Core.Cache
{
    public class CachingHandler : DelegatingHandler
    {
        private readonly CacheManager _cacheManager;
        private readonly bool _forceReload;

        public CachingHandler(CacheManager cacheManager, bool forceReload = false)
        {
            _cacheManager = cacheManager;
            _forceReload = forceReload;
        }

        protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
        {
            if (request.Method != HttpMethod.Get)
            {
                return await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            }

            var hash = _cacheManager.CreateHash(request.RequestUri.AbsoluteUri);
            if (!_forceReload)
            {
                var cached = _cacheManager.Open(hash);
                if (cached != null)
                {
                    // A cache hit builds a bare 200 response, so headers from the original
                    // response are not restored.
                    return new HttpResponseMessage(HttpStatusCode.OK) { Content = new StreamContent(cached), RequestMessage = request };
                }
            }

            var response = await base.SendAsync(request, cancellationToken).ConfigureAwait(false);
            if (!response.IsSuccessStatusCode)
            {
                return response;
            }

            var content = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
            _cacheManager.Save(hash, content);
            var stored = new ByteArrayContent(content);
            foreach (var header in response.Content.Headers)
            {
                stored.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
            response.Content = stored;
            return response;
        }
    }
}
