/*
 * Supplies image content for in-app messages and keeps the downloaded bytes in a lock-guarded
 * cache keyed by message id. Get serves cached bytes or downloads them through the web image
 * loader, and Clear empties the cache.
 */
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.InApp.API.Model;
using SYDENOR.Common.Network;
using XLog;

namespace BRITEVEX.Shared.InApp.Providers
{
    public class InAppsImageContentProvider : IInAppsContentProvider
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("InAppsImageContentProvider");

        private readonly IWebImageLoader _webImageLoader;
        private readonly Dictionary<long, byte[]> _contents = new Dictionary<long, byte[]>();
        private readonly object _contentsLock = new object();

        public InAppsImageContentProvider(IWebImageLoader webImageLoader)
        {
            _webImageLoader = webImageLoader;
        }

        public bool CanProvide(UserMessageModel inApp)
        {
            // Null messages and messages without a URL are refused before the content type is
            // looked at.
            if (inApp == null || string.IsNullOrEmpty(inApp.Url))
            {
                return false;
            }

            switch (inApp.ContentType)
            {
                case MessageContentType.Image:
                case MessageContentType.ImageWithBundle:
                case MessageContentType.Poll:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Expects a non-null message. The lock is released before downloading, so two calls that
        /// miss the same id may both download, and the later one overwrites the entry.
        /// </summary>
        public async Task<Stream> Get(UserMessageModel inApp, CancellationToken cancellationToken)
        {
            byte[] content;
            lock (_contentsLock)
            {
                _contents.TryGetValue(inApp.Id, out content);
            }

            if (content == null)
            {
                content = await Download(inApp, cancellationToken);
                if (content == null)
                {
                    // Nothing is cached for a failed download, so the next call tries again.
                    return null;
                }

                lock (_contentsLock)
                {
                    _contents[inApp.Id] = content;
                }
            }

            // Returns a new read-only stream over the shared array; for example, two Get calls for
            // message 42 get independent positions but share one copy of the bytes.
            return new MemoryStream(content, false);
        }

        public void Clear()
        {
            lock (_contentsLock)
            {
                _contents.Clear();
            }
        }

        private async Task<byte[]> Download(UserMessageModel inApp, CancellationToken cancellationToken)
        {
            using (var stream = await _webImageLoader.Load(inApp.Url, cancellationToken))
            {
                if (stream == null || cancellationToken.IsCancellationRequested)
                {
                    Log.Warn(string.Format("No image for inapp #{0} from {1}", inApp.Id, inApp.Url));
                    return null;
                }

                using (var content = new MemoryStream())
                {
                    // 81920 bytes is the buffer size Stream.CopyTo uses by default.
                    await stream.CopyToAsync(content, 81920, cancellationToken);
                    // Cancellation noticed after the copy yields null, so partial content is never
                    // cached.
                    return cancellationToken.IsCancellationRequested ? null : content.ToArray();
                }
            }
        }
    }
}
