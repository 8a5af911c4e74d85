/*
 * Serves the nodes of a fixed ContentHierarchy by slash-separated key. A key is resolved by
 * walking from the root one segment at a time; backslashes count as slashes, empty segments are
 * ignored, and a null or empty key means the root. Get returns the node with its reference count
 * raised, so each caller should Dispose it. Disposing the provider disposes the whole hierarchy.
 */
namespace ContentSystem
{
    public class ContentProvider : IContentProvider
    {
        private readonly ContentHierarchy _hierarchy;

        public ContentProvider(ContentHierarchy hierarchy)
        {
            _hierarchy = hierarchy;
        }

        public bool Contains(string key)
        {
            return Find(key) != null;
        }

        public ContentNode Get(string key)
        {
            var node = Find(key);
            // Contains reports a missing key as false, while Get throws ContentException for it.
            if (node == null)
                throw new ContentException(string.Format("Content node \"{0}\" not found", key));
            return node.Acquire();
        }

        public void Unload(string key)
        {
            // Unloads at once, without checking the reference count; a missing key is ignored.
            Find(key)?.ContentManager?.UnLoad();
        }

        public void Dispose()
        {
            _hierarchy.Dispose();
        }

        private ContentNode Find(string key)
        {
            var node = _hierarchy.Root;
            if (string.IsNullOrEmpty(key))
                return node;
            // For example, "ui\\popups//main" splits into ui, popups and main.
            foreach (var part in key.Replace('\\', '/').Split(new[] { '/' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                ContentNode next = null;
                foreach (var child in node.Children)
                {
                    // Keys are compared with ordinal, case-sensitive string equality, and the
                    // first matching child is taken.
                    if (child.Key == part)
                    {
                        next = child;
                        break;
                    }
                }
                if (next == null)
                    return null;
                node = next;
            }
            return node;
        }
    }
}
