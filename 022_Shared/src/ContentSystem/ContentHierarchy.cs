/*
 * Owns a root ContentNode tree and tears it down on Dispose. When releaseContentOnDispose is set,
 * every content manager is unloaded, children before their parent, and then the optional onDispose
 * callback runs.
 */
using System;

namespace ContentSystem
{
    public class ContentHierarchy : IDisposable
    {
        private Action _onDispose;
        private readonly bool _releaseContentOnDispose;

        public ContentHierarchy(ContentNode root, Action onDispose = null, bool releaseContentOnDispose = true)
        {
            Root = root;
            _onDispose = onDispose;
            _releaseContentOnDispose = releaseContentOnDispose;
        }

        public ContentNode Root { get; private set; }

        public void Dispose()
        {
            // Clearing the field before invoking the callback means it runs at most once across
            // repeated Dispose calls.
            var onDispose = _onDispose;
            _onDispose = null;
            if (_releaseContentOnDispose && Root != null)
                Release(Root);
            onDispose?.Invoke();
        }

        private static void Release(ContentNode node)
        {
            foreach (var child in node.Children)
                Release(child);
            node.ContentManager?.UnLoad();
        }
    }
}
