/*
 * Keeps one object per string tag and creates it through the factory on first request; a lock
 * serialises every access to the dictionary.
 */
using System;
using System.Collections.Generic;

namespace SYDENOR.Common.Utils
{
	public class TagObjectPool<T>
	{
		private readonly Func<T> _factory;

		private readonly Dictionary<string, T> _items;

		private readonly object _syncRoot = new object();

		public TagObjectPool(Func<T> factory, int capacity)
		{
			_factory = factory;
			_items = new Dictionary<string, T>(capacity);
		}

		public void Add(string tag, T item)
		{
			lock (_syncRoot)
			{
				// A tag that is already present throws ArgumentException.
				_items.Add(tag, item);
			}
		}

		public T GetOrCreate(string tag)
		{
			lock (_syncRoot)
			{
				T value;
				if (!_items.TryGetValue(tag, out value))
				{
					// The factory runs inside the lock, so it runs at most once per tag.
					value = _factory();
					_items.Add(tag, value);
				}
				return value;
			}
		}
	}
}
