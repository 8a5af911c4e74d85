/*
 * Maps model cells to scroll items and recycles those items per item type. CreateItemContext picks
 * an item type from the data type, reuses a cached context of that type or builds a new one, then
 * fills it with data; CacheItemContext returns a context to the per-type stack for later reuse.
 * Initialize, Deinitialize and Dispose each dispose the items still held in the cache, and
 * ItemSizeChanged lets items report size changes back through the binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtero.MVC
{
    public abstract class DataViewBinding : IDataViewBinding
    {
        /// <summary>
        /// Keyed by item type, each stack holds contexts given back through CacheItemContext, and
        /// the most recently returned one is reused first.
        /// </summary>
        private readonly Dictionary<Type, Stack<ScrollItemContext>> _cache = new Dictionary<Type, Stack<ScrollItemContext>>();

        public event Action<IScrollItem, Size> ItemSizeChanged;

        protected abstract Type DataTypeToItemType(Type type, Index index);

        protected abstract IScrollItem CreateItemByType(Type type);

        protected abstract void SetDataInternal(IScrollItem item, Index index, object data, int role);

        public abstract Size SizeHint(Index index, Type dataType);

        public ScrollItemContext CreateItemContext(Index index, object data)
        {
            // Null data passes a null data type to DataTypeToItemType; an item can still be
            // created, but no data is set into it.
            var context = CreateContextByType(DataTypeToItemType(data != null ? data.GetType() : null, index), index);
            if (context.ScrollItem != null && data != null)
                SetDataInternal(context.ScrollItem, index, data, 0);
            return context;
        }

        protected ScrollItemContext CreateContextByType(Type itemType, Index index)
        {
            Stack<ScrollItemContext> cached;
            // A reused context keeps its old item and only has its Index retargeted, so the data
            // from its last use stays until SetDataInternal runs.
            if (itemType != null && _cache.TryGetValue(itemType, out cached) && cached.Count > 0)
            {
                var context = cached.Pop();
                context.Index = index;
                return context;
            }
            // When no item type is chosen, the context is built with a null item and a null type,
            // and CacheItemContext will later ignore it.
            return new ScrollItemContext(index, itemType != null ? CreateItemByType(itemType) : null, itemType);
        }

        public void CacheItemContext(ScrollItemContext context)
        {
            // Contexts without a type or an item are dropped rather than cached. Nothing checks
            // for duplicates, so a context pushed twice is handed out twice.
            if (context.Type == null || context.ScrollItem == null)
                return;
            Stack<ScrollItemContext> cached;
            if (!_cache.TryGetValue(context.Type, out cached))
                _cache[context.Type] = cached = new Stack<ScrollItemContext>();
            cached.Push(context);
        }

        public bool SetData(Index index, IScrollItem item, object data, int role)
        {
            var itemType = DataTypeToItemType(data != null ? data.GetType() : null, index);
            // Refuses to set data when the item is null, no item type is chosen for this data, or
            // the existing item is not of the chosen type, so a caller can tell it needs a new
            // item.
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

        /// <summary>
        /// Disposes every cached item that implements IDisposable and then empties the cache, so
        /// contexts cached before are never reused afterwards.
        /// </summary>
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

        public void OnSizeChanged(IScrollItem item, Size size)
        {
            if (ItemSizeChanged != null)
                ItemSizeChanged(item, size);
        }

        /// <summary>
        /// Builds a fresh snapshot on each read that lists only the cached items implementing
        /// IDisposable, so changes to it do not affect the real cache.
        /// </summary>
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

        protected void OnChangeContentSize(IScrollItem item, Size size)
        {
            OnSizeChanged(item, size);
        }

        public virtual void Dispose()
        {
            // Dispose(true) disposes the cached items and this method then clears the cache; an
            // override of Dispose(bool) runs before the clear.
            Dispose(true);
            _cache.Clear();
        }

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
