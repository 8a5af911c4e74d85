/*
 * Tests CacheManager over a directory on disk. A file older than the cache's lifetime no longer
 * counts as valid and cannot be opened, though it can still be removed. CachingHandler in an
 * HttpClient pipeline answers a repeated request from the cache unless it is forced to go to the
 * server. Each test instance uses its own temporary root, which Dispose deletes.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Cache;
using Core.Storage;
using Xunit;

namespace Renvatra.Tests.Common
{
    public class CacheManagerTests : IDisposable
    {
        private readonly string _root = Path.Combine(Path.GetTempPath(), "renvatra-cache-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_root)) Directory.Delete(_root, true);
        }

        /// <summary>
        /// A handler that counts its calls and answers with image plus the count, so the body shows
        /// which call produced it.
        /// </summary>
        private class CountingServer : HttpMessageHandler
        {
            public int Calls;

            protected override Task<HttpResponseMessage> SendAsync(HttpRequestMessage request, CancellationToken cancellationToken)
            {
                Calls++;
                return Task.FromResult(new HttpResponseMessage(HttpStatusCode.OK) { Content = new StringContent("image" + Calls) });
            }
        }

        [Fact]
        public void CachedFileExpiresAfterLifetime()
        {
            var cache = new CacheManager(new FileSystemDirectory(_root), TimeSpan.FromHours(1));
            var hash = cache.CreateHash("http://127.0.0.1/a.png");
            cache.Save(hash, new byte[] { 1, 2 });
            Assert.True(cache.IsValidFileExists(hash));

            // Moves the write time two hours back, past the one-hour lifetime the cache was given.
            File.SetLastWriteTime(Path.Combine(_root, hash), DateTime.Now.AddHours(-2));

            Assert.False(cache.IsValidFileExists(hash));
            Assert.Null(cache.Open(hash));
            // The expired file is still on disk, so the first removal succeeds and the second
            // finds nothing.
            Assert.True(cache.RemoveFile(hash));
            Assert.False(cache.RemoveFile(hash));
        }

        [Fact]
        public async Task SecondDownloadComesFromCacheUnlessForced()
        {
            // No lifetime is given here, so both downloads stay well within it.
            var cache = new CacheManager(new FileSystemDirectory(_root));
            var server = new CountingServer();

            async Task<string> Get(bool force)
            {
                using (var client = new HttpClient(new CachingHandler(cache, force) { InnerHandler = server }))
                    return await client.GetStringAsync("http://127.0.0.1/banner.png");
            }

            Assert.Equal("image1", await Get(false));
            // The second request is answered from the cache, so the body is still image1 and the
            // server's count stays at 1.
            Assert.Equal("image1", await Get(false));
            Assert.Equal(1, server.Calls);
            // A forced request goes to the server, whose second call answers image2.
            Assert.Equal("image2", await Get(true));
        }
    }
}
