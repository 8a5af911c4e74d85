/*
 * Reuses instances created by a factory, handing out the most recently returned one first. Once
 * disposed, the pool disposes its pooled items and any item returned later, and refuses to hand
 * out more.
 */
using System;
using System.Collections.Generic;

namespace Core.Utils
{
    public class ObjectPool<T> : IDisposable where T : class
    {
        private readonly Func<T> _factory;
        private readonly Stack<T> _items = new Stack<T>();
        private bool _disposed;

        public ObjectPool(Func<T> factory)
        {
            if (factory == null)
            {
                throw new ArgumentNullException(nameof(factory));
            }
            _factory = factory;
        }

        public T TakeOne()
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(nameof(ObjectPool<T>));
            }
            return _items.Count > 0 ? _items.Pop() : _factory();
        }

        public void Return(T item)
        {
            if (item == null)
            {
                return;
            }
            if (_disposed)
            {
                (item as IDisposable)?.Dispose();
                return;
            }
            // Skips items already in the pool, so a double Return can't make one instance be
            // handed out twice.
            if (!_items.Contains(item))
            {
                _items.Push(item);
            }
        }

        public void Dispose()
        {
            if (_disposed)
            {
                return;
            }
            _disposed = true;
            // Only pooled items are disposed here; items still taken out are not.
            while (_items.Count > 0)
            {
                (_items.Pop() as IDisposable)?.Dispose();
            }
        }
    }
}
