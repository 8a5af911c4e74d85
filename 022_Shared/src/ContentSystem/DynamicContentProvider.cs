/*
 * Content provider whose tree is filled at run time by registering content managers under
 * slash-separated paths. All public operations take one lock, so lookups and changes to the tree
 * do not interleave. Registering creates any missing parent nodes as placeholders with no manager.
 * Replacing or unregistering a node moves its children onto a new node, so their paths stay
 * reachable. Managers that are replaced or unregistered are disposed, not just unloaded, and
 * disposing the provider disposes the whole tree.
 */
using System;
using System.Linq;
using Evtero.Content;

namespace ContentSystem
{
    public class DynamicContentProvider : IContentProvider, IDymanicContentRegistrar
    {
        /// <summary>
        /// The root has an empty key and no manager. RegisterContent throws for an empty path and
        /// UnregisterContent ignores it, so the root is never replaced or removed.
        /// </summary>
        private readonly ContentNode _root = new ContentNode(string.Empty, null);
        private readonly object _lock = new object();

        public bool Contains(string key)
        {
            lock (_lock)
            {
                return Find(key, false) != null;
            }
        }

        public ContentNode Get(string key)
        {
            lock (_lock)
            {
                var node = Find(key, false);
                if (node == null)
                    throw new ContentException(string.Format("Content node \"{0}\" not found", key));
                return node.Acquire();
            }
        }

        public void Unload(string key)
        {
            lock (_lock)
            {
                Find(key, false)?.ContentManager?.UnLoad();
            }
        }

        public void RegisterContent(string path, IHierarchicContentManager contentManager)
        {
            if (contentManager == null)
                throw new ArgumentNullException(nameof(contentManager));

            lock (_lock)
            {
                // Parent nodes are created as needed: registering "a/b/c" into an empty tree adds
                // a and b with no manager, then adds c.
                var parent = Find(ParentPath(path), true);
                var existing = FindChild(parent, LastPart(path));
                var node = new ContentNode(LastPart(path), contentManager);
                if (existing != null)
                {
                    // Children of the replaced node move under the new one, so registering over
                    // "a" keeps "a/x" reachable, and x's manager is now linked under the new
                    // manager.
                    foreach (var child in existing.Children.ToArray())
                    {
                        existing.RemoveChild(child);
                        node.AddChild(child);
                    }
                    // The old node is detached from its parent before its manager is disposed, so
                    // the parent's manager is unlinked from it first.
                    parent.RemoveChild(existing);
                    existing.ContentManager?.Dispose();
                }
                parent.AddChild(node);
            }
        }

        public void UnregisterContent(string path, bool withChildren = true)
        {
            lock (_lock)
            {
                var node = Find(path, false);
                if (node == null || node == _root)
                    return;

                // The node was found, so every segment of its parent path exists, and parent is
                // non-null here.
                var parent = Find(ParentPath(path), false);
                parent.RemoveChild(node);
                if (withChildren)
                {
                    DisposeTree(node);
                    return;
                }

                // When children are kept, a placeholder with the same key and no manager adopts
                // them so their paths still resolve. If there are no children, the path disappears
                // entirely.
                var empty = new ContentNode(node.Key, null);
                foreach (var child in node.Children.ToArray())
                {
                    node.RemoveChild(child);
                    empty.AddChild(child);
                }
                node.ContentManager?.Dispose();
                if (empty.Children.Count > 0)
                    parent.AddChild(empty);
            }
        }

        public void Dispose()
        {
            lock (_lock)
            {
                DisposeTree(_root);
            }
        }

        private static void DisposeTree(ContentNode node)
        {
            // Each child is detached before its subtree is disposed, so managers are disposed
            // leaves first and the node's own manager last.
            foreach (var child in node.Children.ToArray())
            {
                node.RemoveChild(child);
                DisposeTree(child);
            }
            node.ContentManager?.Dispose();
        }

        private static string[] Split(string path)
        {
            // A null path splits into no segments and therefore means the root, e.g. in Find.
            return (path ?? string.Empty).Replace('\\', '/').Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static string ParentPath(string path)
        {
            var parts = Split(path);
            // "a/b/c" gives "a/b", and a single segment such as "a" gives the empty path, which is
            // the root.
            return parts.Length <= 1 ? string.Empty : string.Join("/", parts, 0, parts.Length - 1);
        }

        private static string LastPart(string path)
        {
            var parts = Split(path);
            if (parts.Length == 0)
                throw new ArgumentException("Content path is empty", nameof(path));
            return parts[parts.Length - 1];
        }

        private static ContentNode FindChild(ContentNode node, string key)
        {
            foreach (var child in node.Children)
            {
                if (child.Key == key)
                    return child;
            }
            return null;
        }

        private ContentNode Find(string path, bool create)
        {
            var node = _root;
            foreach (var part in Split(path))
            {
                var next = FindChild(node, part);
                if (next == null)
                {
                    // Lookups pass create false, so a missing segment ends the search with null
                    // instead of changing the tree.
                    if (!create)
                        return null;
                    next = new ContentNode(part, null);
                    node.AddChild(next);
                }
                node = next;
            }
            return node;
        }
    }
}
