using System;
using System.Collections.Generic;
using Evtero.Content;

namespace ContentSystem
{
    // A folder of the content tree: its key, the content manager that loads its assets, and its sub-folders.
    public class ContentNode : IDisposable
    {
        private readonly List<ContentNode> _children = new List<ContentNode>();

        public ContentNode(string key, IHierarchicContentManager contentManager)
        {
            Key = key;
            ContentManager = contentManager;
        }

        public string Key { get; private set; }

        public IHierarchicContentManager ContentManager { get; private set; }

        public ContentNode Parent { get; private set; }

        public IReadOnlyList<ContentNode> Children => _children;

        public void AddChild(ContentNode child)
        {
            child.Parent?._children.Remove(child);
            child.Parent = this;
            _children.Add(child);
            if (ContentManager != null && child.ContentManager != null)
                ContentManager.AddChild(child.ContentManager);
        }

        public void Dispose()
        {
            foreach (var child in _children.ToArray())
                child.Dispose();
            _children.Clear();
            if (Parent != null)
            {
                Parent._children.Remove(this);
                if (Parent.ContentManager != null && ContentManager != null)
                    Parent.ContentManager.RemoveChild(ContentManager);
                Parent = null;
            }
            ContentManager?.Dispose();
        }
    }
}
