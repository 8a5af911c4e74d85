/*
 * Sets the platform handler's automatic decompression to exactly the encodings enabled in
 * HttpSettings, e.g. gzip only gives GZip.
 */
using System.Net;
using System.Net.Http;

namespace Core.Http
{
    public class HttpClientHandlerConfigurator : IHttpClientHandlerConfigurator
    {
        private readonly IHttpSettingsProvider _settingsProvider;

        public HttpClientHandlerConfigurator(IHttpSettingsProvider settingsProvider)
        {
            _settingsProvider = settingsProvider;
        }

        public void Configure(HttpClientHandler handler)
        {
            // Handlers that cannot decompress automatically are left untouched.
            if (!handler.SupportsAutomaticDecompression)
                return;

            var settings = _settingsProvider.GetHttpSettings();
            var methods = DecompressionMethods.None;
            if (settings.IsCompressionGzipEnabled)
                methods |= DecompressionMethods.GZip;
            if (settings.IsCompressionDeflateEnabled)
                methods |= DecompressionMethods.Deflate;
            // Assigned even when both flags are off, so None turns off decompression set earlier.
            handler.AutomaticDecompression = methods;
        }
    }
}
