/*
 * Builds a ContentNode tree that mirrors the directory structure of a file storage. The root gets
 * an empty key and path. Each directory becomes a child node with a content manager built by the
 * IContentBuilder for that sub-storage. Recursion then repeats the walk inside each sub-storage,
 * always passing the top-level rootPath so every manager and Path is relative to the same root.
 */
using System.Linq;
using Evtero.Storage;
using SYDENOR.Common;

namespace ContentSystem
{
    public class ContentHierarchyBuilder
    {
        private readonly IContentBuilder _contentBuilder;

        public ContentHierarchyBuilder(IContentBuilder contentBuilder)
        {
            _contentBuilder = contentBuilder;
        }

        public ContentNode Build(IFileStorage storage)
        {
            var rootPath = storage.RootDirectory;
            var root = new ContentNode(string.Empty, _contentBuilder.Build(storage, rootPath)) { Path = string.Empty };
            AddFolders(root, storage, rootPath);
            return root;
        }

        private void AddFolders(ContentNode node, IFileStorage storage, string rootPath)
        {
            var directories = storage.GetEntries().Where(e => e.Type == StorageEntry.EntryType.Directory).ToArray();
            foreach (var directory in directories)
            {
                var subPath = PathUtils.GetSubPath(directory.Path, storage.RootDirectory).Trim('\\', '/');
                var subStorage = storage.CreateSubStorage(subPath);
                // The key is the last segment after backslashes are turned into slashes, e.g.
                // "ui\\popups" gives "popups".
                var key = subPath.Replace('\\', '/').Split('/').Last();
                // Path is measured from the top-level rootPath, not the parent, so a nested node's
                // Path holds every segment from the root while its Key holds only the last.
                var child = new ContentNode(key, _contentBuilder.Build(subStorage, rootPath))
                {
                    Path = PathUtils.NormalizeSlashes(PathUtils.GetSubPath(subStorage.RootDirectory, rootPath).Trim('\\', '/'))
                };
                // The child is attached before recursing, so its content manager is linked under
                // the parent's manager before its own children are added.
                node.AddChild(child);
                AddFolders(child, subStorage, rootPath);
            }
        }
    }
}
