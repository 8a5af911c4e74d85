/*
 * Process-wide store of loaded sprite sheets, grouped by scope and then by URL, so one scope's
 * images can be dropped together with RemoveScope. GetInstance lazily creates the single shared
 * instance under its own lock, and every access to the nested dictionaries happens under a second
 * lock. Entries are never replaced: adding a URL already present in a scope is refused.
 */
using System.Collections.Generic;

namespace SYDENOR.Common.UI.Controls.V3.WebImageCachedNode
{
    public class ImageCacheRepository
    {
        private static readonly object InstanceLock = new object();
        private static ImageCacheRepository _instance;

        private readonly object _lock = new object();
        private readonly Dictionary<string, Dictionary<string, ImageCache>> _scopes = new Dictionary<string, Dictionary<string, ImageCache>>();

        public static ImageCacheRepository GetInstance()
        {
            lock (InstanceLock)
            {
                return _instance ?? (_instance = new ImageCacheRepository());
            }
        }

        public bool TryGetCache(string url, string scope, out ImageCache cache)
        {
            cache = null;
            // Null url or scope reports a miss instead of throwing from the dictionary lookup.
            if (url == null || scope == null)
            {
                return false;
            }
            lock (_lock)
            {
                Dictionary<string, ImageCache> images;
                return _scopes.TryGetValue(scope, out images) && images.TryGetValue(url, out cache);
            }
        }

        public bool TryAddItem(string url, string scope, SpriteFrameSheet spriteFrameSheet)
        {
            // Empty strings are refused here too, so an empty url or scope is never stored.
            if (string.IsNullOrEmpty(url) || string.IsNullOrEmpty(scope) || spriteFrameSheet == null)
            {
                return false;
            }
            lock (_lock)
            {
                Dictionary<string, ImageCache> images;
                if (!_scopes.TryGetValue(scope, out images))
                {
                    images = new Dictionary<string, ImageCache>();
                    _scopes.Add(scope, images);
                }
                // The first sheet added wins; false tells the caller its sheet was not stored.
                if (images.ContainsKey(url))
                {
                    return false;
                }
                images.Add(url, new ImageCache(url, spriteFrameSheet));
                return true;
            }
        }

        public void RemoveScope(string scope)
        {
            if (scope == null)
            {
                return;
            }
            lock (_lock)
            {
                // Removing an unknown scope does nothing.
                _scopes.Remove(scope);
            }
        }
    }
}
