using System;

namespace ContentSystem
{
    // A built content tree and what to release with it.
    public class ContentHierarchy : IDisposable
    {
        private Action _onDispose;

        public ContentHierarchy(ContentNode root, Action onDispose = null)
        {
            Root = root;
            _onDispose = onDispose;
        }

        public ContentNode Root { get; private set; }

        public void Dispose()
        {
            var onDispose = _onDispose;
            _onDispose = null;
            onDispose?.Invoke();
        }
    }
}
