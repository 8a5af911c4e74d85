/*
 * Creates HTTP pipeline handlers that add gzip and deflate to Accept-Encoding as the current
 * settings allow and then decompress response bodies themselves. Settings are read on every
 * request, so toggling them needs no new handler. A response whose last Content-Encoding is gzip
 * or deflate gets its content replaced by a decompressing stream; any other or no encoding passes
 * through untouched.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using ApiCommunication.Http;

namespace Core.Http
{
    public class DecompressingDelegatingHandlerFactory : IDelegatingHandlerFactory
    {
        private readonly IHttpSettingsProvider _settingsProvider;

        public DecompressingDelegatingHandlerFactory(IHttpSettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        public DelegatingHandler Create()
        {
            return new DecompressingHandler(_settingsProvider);
        }

        private sealed class DecompressingHandler : DelegatingHandler
        {
            private readonly IHttpSettingsProvider _settingsProvider;

            public DecompressingHandler(IHttpSettingsProvider settingsProvider)
            {
                _settingsProvider = settingsProvider;
            }

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                var settings = _settingsProvider.GetHttpSettings();
                // Each encoding is added only when enabled and not already requested, so sending
                // the same request again does not duplicate the value.
                if (settings.IsCompressionGzipEnabled && !request.Headers.AcceptEncoding.Any(e => e.Value == "gzip"))
                    request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("gzip"));
                if (settings.IsCompressionDeflateEnabled && !request.Headers.AcceptEncoding.Any(e => e.Value == "deflate"))
                    request.Headers.AcceptEncoding.Add(new StringWithQualityHeaderValue("deflate"));

                var response = await base.SendAsync(request, cancellationToken);
                var content = response.Content;
                if (content == null || content.Headers.ContentEncoding.Count == 0)
                    return response;

                // Only the last listed encoding, the one applied last, is reversed.
                var encoding = content.Headers.ContentEncoding.Last();
                Stream unpacked;
                if (encoding == "gzip")
                    unpacked = new GZipStream(await content.ReadAsStreamAsync(), CompressionMode.Decompress);
                else if (encoding == "deflate")
                    unpacked = new DeflateStream(await content.ReadAsStreamAsync(), CompressionMode.Decompress);
                else
                    return response;

                var plain = new StreamContent(unpacked);
                // Content-Encoding and Content-Length describe the compressed body, so they are
                // not copied to the decompressed content.
                foreach (var header in content.Headers)
                {
                    if (header.Key != "Content-Encoding" && header.Key != "Content-Length")
                        plain.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
                response.Content = plain;
                return response;
            }
        }
    }
}
