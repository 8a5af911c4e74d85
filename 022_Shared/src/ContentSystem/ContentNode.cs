/*
 * A node in the content tree that pairs a key and path with an optional content manager. AddChild
 * and RemoveChild keep the node links and the managers' own parent-child links in step, and link
 * managers only when both sides have one. Acquire and Dispose form a reference count. Each Get
 * from a provider acquires a reference, and the Dispose that brings the count back to zero unloads
 * the content.
 */
using System;
using System.Collections.Generic;
using Evtero.Content;

namespace ContentSystem
{
    public class ContentNode : IDisposable
    {
        private readonly List<ContentNode> _children = new List<ContentNode>();
        private int _references;

        public ContentNode(string key, IHierarchicContentManager contentManager)
        {
            Key = key;
            ContentManager = contentManager;
        }

        public string Key { get; private set; }

        public IHierarchicContentManager ContentManager { get; private set; }

        private ContentNode _parent;

        public string Path { get; set; }

        public ContentNode Parent
        {
            get { return _parent; }
            // Reparenting goes through RemoveChild and AddChild so the manager links follow;
            // setting null only detaches the node.
            set
            {
                if (value == _parent)
                    return;
                _parent?.RemoveChild(this);
                value?.AddChild(this);
            }
        }

        public IReadOnlyList<ContentNode> Children => _children;

        public void AddChild(ContentNode child)
        {
            // Taking the child out of its previous parent's list first keeps the node in at most
            // one Children list.
            child._parent?._children.Remove(child);
            child._parent = this;
            _children.Add(child);
            if (ContentManager != null && child.ContentManager != null)
                ContentManager.AddChild(child.ContentManager);
        }

        public void RemoveChild(ContentNode child)
        {
            // A node that is not a child here is ignored, so removing it twice has no effect.
            if (!_children.Remove(child))
                return;
            child._parent = null;
            if (ContentManager != null && child.ContentManager != null)
                ContentManager.RemoveChild(child.ContentManager);
        }

        internal ContentNode Acquire()
        {
            _references++;
            return this;
        }

        public void Dispose()
        {
            // Dispose without a matching Acquire does nothing. With a count of 2, the first
            // Dispose drops it to 1 and the second unloads the content manager.
            if (_references > 0 && --_references == 0)
                ContentManager?.UnLoad();
        }
    }
}
