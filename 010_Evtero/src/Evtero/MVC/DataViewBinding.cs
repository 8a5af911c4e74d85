using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtero.MVC
{
    /// <summary>
    /// Binding that keeps items for reuse by item type: a cell gets a cached item of the type its data maps to,
    /// or a new one, filled with the data. Subclasses map data types to item types and make and fill items.
    /// </summary>
    public abstract class DataViewBinding : IDataViewBinding
    {
        private readonly Dictionary<Type, Stack<ScrollItemContext>> _cache = new Dictionary<Type, Stack<ScrollItemContext>>();

        public event Action<IScrollItem, Size> ItemSizeChanged;

        protected abstract Type DataTypeToItemType(Type type, Index index);

        protected abstract IScrollItem CreateItemByType(Type type);

        protected abstract void SetDataInternal(IScrollItem item, Index index, object data, int role);

        public abstract Size SizeHint(Index index, Type dataType);

        public ScrollItemContext CreateItemContext(Index index, object data)
        {
            var context = CreateContextByType(DataTypeToItemType(data != null ? data.GetType() : null, index), index);
            if (context.ScrollItem != null && data != null)
                SetDataInternal(context.ScrollItem, index, data, 0);
            return context;
        }

        /// <summary>A cached item of the type for the index, else a new one (no item for a null type).</summary>
        protected ScrollItemContext CreateContextByType(Type itemType, Index index)
        {
            Stack<ScrollItemContext> cached;
            if (itemType != null && _cache.TryGetValue(itemType, out cached) && cached.Count > 0)
            {
                var context = cached.Pop();
                context.Index = index;
                return context;
            }
            return new ScrollItemContext(index, itemType != null ? CreateItemByType(itemType) : null, itemType);
        }

        public void CacheItemContext(ScrollItemContext context)
        {
            if (context.Type == null || context.ScrollItem == null)
                return;
            Stack<ScrollItemContext> cached;
            if (!_cache.TryGetValue(context.Type, out cached))
                _cache[context.Type] = cached = new Stack<ScrollItemContext>();
            cached.Push(context);
        }

        /// <summary>Fills the item when it fits the data's type; false when the cell needs another item.</summary>
        public bool SetData(Index index, IScrollItem item, object data, int role)
        {
            var itemType = DataTypeToItemType(data != null ? data.GetType() : null, index);
            if (item == null || itemType == null || !itemType.IsInstanceOfType(item))
                return false;
            SetDataInternal(item, index, data, role);
            return true;
        }

        public virtual void Initialize()
        {
            ReleaseKeptItems();
        }

        public virtual void Deinitialize()
        {
            ReleaseKeptItems();
        }

        // Disposes the items kept for reuse and forgets them.
        private void ReleaseKeptItems()
        {
            foreach (var cached in _cache.Values)
            {
                foreach (var context in cached)
                {
                    var disposable = context.ScrollItem as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
            _cache.Clear();
        }

        /// <summary>Called by an item whose size changed, so views lay their cells out again.</summary>
        public void OnSizeChanged(IScrollItem item, Size size)
        {
            if (ItemSizeChanged != null)
                ItemSizeChanged(item, size);
        }

        /// <summary>The kept items by item type (what a subclass unhooks and disposes in Dispose(bool)).</summary>
        protected IReadOnlyDictionary<Type, IEnumerable<IDisposable>> Cache
        {
            get
            {
                var cache = new Dictionary<Type, IEnumerable<IDisposable>>();
                foreach (var pair in _cache)
                    cache[pair.Key] = pair.Value.Select(context => context.ScrollItem).OfType<IDisposable>().ToList();
                return cache;
            }
        }

        /// <summary>What a resizable item reports of its new size, handed on as OnSizeChanged.</summary>
        protected void OnChangeContentSize(IScrollItem item, Size size)
        {
            OnSizeChanged(item, size);
        }

        public virtual void Dispose()
        {
            Dispose(true);
            _cache.Clear();
        }

        /// <summary>Disposes the kept items; subclasses that hooked them unhook them here.</summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
                return;
            foreach (var cached in _cache.Values)
            {
                foreach (var context in cached)
                {
                    var disposable = context.ScrollItem as IDisposable;
                    if (disposable != null)
                        disposable.Dispose();
                }
            }
        }
    }
}
