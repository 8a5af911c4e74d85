/*
 * Reads assets over HTTP. Each name is joined to RootDirectory and resolved against BaseUrl, and
 * requests block on HttpClient's async calls. OpenStream downloads the whole body into a
 * MemoryStream positioned at zero, so the caller gets a seekable stream that no longer depends on
 * the connection; any failure returns null. StreamExists sends a HEAD request and treats only
 * success status codes as present.
 */
using System;
using System.IO;
using System.Net.Http;

namespace Evtero.Storage
{
    public class HttpStorage : IFileStorage
    {
        private readonly HttpClient _client;

        /// <summary>
        /// Defaults to an empty base URL and a 5-second timeout.
        /// </summary>
        public HttpStorage()
            : this(string.Empty, 5)
        {}

        public HttpStorage(string baseUrl, double timeout)
        {
            BaseUrl = baseUrl;
            Timeout = timeout;
            RootDirectory = string.Empty;
            _client = new HttpClient();
        }

        public string RootDirectory { get; set; }

        public string BaseUrl { get; set; }

        /// <summary>
        /// Timeout in seconds, applied to the client at the start of each OpenStream call.
        /// </summary>
        public double Timeout { get; set; }

        public Stream OpenStream(string assetPath)
        {
            try
            {
                var uri = CreateUri(assetPath);
                var timeout = TimeSpan.FromSeconds(Timeout);
                // Assigns only when the value differs. HttpClient refuses Timeout changes once it
                // has sent a request, and that exception would land in the catch and yield null.
                if (_client.Timeout != timeout)
                    _client.Timeout = timeout;
                // .Result blocks the calling thread until the response stream is available;
                // failures arrive wrapped in an AggregateException and end in the catch.
                using(var stream = _client.GetStreamAsync(uri).Result)
                {
                    var memoryStream = new MemoryStream();
                    stream.CopyTo(memoryStream);
                    memoryStream.Position = 0;
                    return memoryStream;
                }
            }
            catch(Exception e)
            {
                return null;
            }
        }

        public bool StreamExists(string name)
        {
            // CreateUri runs outside the try, so a URI that cannot be built throws here instead of
            // giving false.
            var uri = CreateUri(name);
            try
            {
                using (var message = _client.SendAsync(new HttpRequestMessage(HttpMethod.Head, uri)).Result)
                {
                    return message.IsSuccessStatusCode;
                }
            }
            catch
            {
                return false;
            }
        }

        public string GetDirectoryName(string path)
        {
            return Path.GetDirectoryName(path);
        }

        public string GetAssetName(string path)
        {
            return Path.GetFileName(path);
        }

        public string CombinePath(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        public IFileStorage CreateSubStorage(string directory)
        {
            // Each sub-storage gets its own HttpClient and shares only BaseUrl and Timeout, with
            // the directory appended to the current root.
            return new HttpStorage(BaseUrl, Timeout){ RootDirectory = Path.Combine(RootDirectory, directory)};
        }

        public StorageEntry[] GetEntries()
        {
            // Listing entries is not available over HTTP.
            throw new NotSupportedException();
        }

        Uri CreateUri(string assetPath)
        {
            var fullPath = Path.Combine(RootDirectory, assetPath);
            // Standard relative resolution applies: a BaseUrl without a trailing slash loses its
            // last segment, and constructing the base Uri throws for an empty or relative BaseUrl.
            return new Uri(new Uri(BaseUrl), new Uri(fullPath, UriKind.Relative));
        }
    }
}
