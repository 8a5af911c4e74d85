/*
 * Loads resources and streams by full path. The folder part of the path picks a content node from
 * the content provider, and only the file name part is passed to that node's content manager.
 * GetContentNode is virtual, so a subclass can change how the node is found.
 */
using System.IO;
using SYDENOR.Common;

namespace ContentSystem.Resources
{
    public class ResourceFactory
    {
        private readonly IContentProvider _contentProvider;

        public ResourceFactory(ContentProvider contentProvider)
        {
            _contentProvider = contentProvider;
        }

        public ResourceFactory(IContentProvider contentProvider)
        {
            _contentProvider = contentProvider;
        }

        public T Load<T>(string fullPath) where T : class
        {
            // Path.GetFileName keeps only the last segment, e.g. "Popups/Main.scene" gives
            // "Main.scene" for the node's content manager.
            return GetContentNode(fullPath).ContentManager.Load<T>(Path.GetFileName(fullPath));
        }

        public Stream OpenStream(string fullPath)
        {
            return OpenStream(fullPath, null);
        }

        public Stream OpenStream(string fullPath, ContentNode contentNode)
        {
            // A caller that already holds the node can pass it, which skips the lookup and the
            // provider's Get call.
            return (contentNode ?? GetContentNode(fullPath)).ContentManager.OpenStream(Path.GetFileName(fullPath));
        }

        public Evtero.Content.IHierarchicContentManager GetContentManager(string fullPath)
        {
            return GetContentNode(fullPath).ContentManager;
        }

        protected virtual ContentNode GetContentNode(string fullPath)
        {
            // Goes through the provider's Get, so a missing folder throws ContentException and
            // each call acquires a reference on the node.
            return _contentProvider.Get(PathUtils.GetFolderPath(fullPath));
        }
    }
}
