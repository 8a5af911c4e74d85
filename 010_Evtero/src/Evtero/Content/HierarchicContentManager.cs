/*
 * Links content managers into a tree. A node first loads from its own manager and, when a
 * name-based load yields null, asks its parent, which may in turn ask its own. Parent, AddChild
 * and RemoveChild keep both sides of each link consistent while stopping the recursion each
 * triggers in the other. Dispose disposes children first, detaches from the parent, disposes its
 * own manager and, if requested at construction, the storage it was built with.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Evtero.Storage;

namespace Evtero.Content
{
    public class HierarchicContentManager : IHierarchicContentManager
    {
        private readonly IContentManager _content;
        private readonly List<IContentManager> _children = new List<IContentManager>();
        private IHierarchicContentManager _parent;
        /// <summary>
        /// This is set only when the constructor is told to dispose the storage; otherwise the
        /// storage is left to its owner.
        /// </summary>
        private readonly IStorage _ownedStorage;

        public HierarchicContentManager(IHierarchicContentManager parent, IContentManager content)
        {
            _content = content;
            Parent = parent;
        }

        public HierarchicContentManager(IHierarchicContentManager parent, Game game, IStorage storage, bool disposeStorage)
            : this(parent, new ContentManager(game, storage))
        {
            _ownedStorage = disposeStorage ? storage : null;
        }

        public IContentManager Manager
        {
            get { return _content; }
        }

        public string Tag { get; set; }

        public IHierarchicContentManager Parent
        {
            get { return _parent; }
            set
            {
                if (_parent == value)
                    return;
                var old = _parent;
                // The field is cleared before the old parent's RemoveChild, so that call's Parent
                // == this check fails and does not set Parent again.
                _parent = null;
                if (old != null)
                    old.RemoveChild(this);
                _parent = value;
                // Skipping a parent that already lists this node stops the recursion when the
                // change came from AddChild. For example, A.Parent = B calls B.AddChild(A), whose
                // A.Parent = B then returns early.
                if (value != null && !value.Children.Contains(this))
                    value.AddChild(this);
            }
        }

        public ReadOnlyCollection<IContentManager> Children
        {
            get { return _children.AsReadOnly(); }
        }

        public void AddChild(IHierarchicContentManager manager)
        {
            if (_children.Contains(manager))
                return;
            _children.Add(manager);
            manager.Parent = this;
        }

        public void RemoveChild(IHierarchicContentManager manager)
        {
            // Parent is cleared only if it still points here. When the change started in the
            // Parent setter, the Remove fails on re-entry and ends the chain.
            if (_children.Remove(manager) && manager.Parent == this)
                manager.Parent = null;
        }

        public T Load<T>(string name, Stream stream = null) where T : class
        {
            return (T)Load(typeof(T), name, stream);
        }

        public object Load(Type type, string name, Stream stream = null)
        {
            return Load(type, new ResourceInfo(name), stream);
        }

        public T Load<T>(ResourceInfo info, Stream stream = null) where T : class
        {
            return (T)Load(typeof(T), info, stream);
        }

        public object Load(Type type, ResourceInfo info, Stream stream = null)
        {
            var asset = _content.Load(type, info, stream);
            // The parent is asked only when the caller gave no stream, and it receives the info
            // without one.
            if (asset == null && stream == null && _parent != null)
                asset = _parent.Load(type, info);
            return asset;
        }

        public Stream OpenStream(string name)
        {
            return _content.OpenStream(name) ?? (_parent != null ? _parent.OpenStream(name) : null);
        }

        public string MakeAssetPath(string basePath, string assetName)
        {
            return _content.MakeAssetPath(basePath, assetName);
        }

        /// <summary>
        /// Only this node's own assets are unloaded; children and the parent are untouched.
        /// </summary>
        public void UnLoad()
        {
            _content.UnLoad();
        }

        public void Dispose()
        {
            // Iterates over a copy because each child's Dispose clears its Parent, which removes
            // it from _children.
            foreach (var child in _children.ToArray())
                child.Dispose();
            Parent = null;
            _content.Dispose();
            if (_ownedStorage != null)
                _ownedStorage.Dispose();
        }
    }
}
