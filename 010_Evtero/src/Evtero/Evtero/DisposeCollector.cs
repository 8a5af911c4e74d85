/*
 * Tracks disposables per owner object in a ConditionalWeakTable, so the tracking doesn't keep
 * owners alive, and disposes all of an owner's objects in one call.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Evtero
{
	public class DisposeCollector
	{
		private readonly ConditionalWeakTable<object, List<IDisposable>> _owned = new ConditionalWeakTable<object, List<IDisposable>>();

		internal ConditionalWeakTable<object, List<IDisposable>> Owned
		{
			get { return _owned; }
		}

		public T Add<T>(object owner, T obj) where T : IDisposable
		{
			var list = _owned.GetOrCreateValue(owner);
			lock (list)
				list.Add(obj);
			// Returning obj lets a caller register and assign in one expression.
			return obj;
		}

		public T Remove<T>(object owner, T obj) where T : IDisposable
		{
			List<IDisposable> list;
			if (_owned.TryGetValue(owner, out list))
			{
				lock (list)
					list.Remove(obj);
			}
			return obj;
		}

		public void DisposeAndRemove(object owner)
		{
			List<IDisposable> list;
			if (!_owned.TryGetValue(owner, out list))
				return;
			// The entry is removed before disposing, and the list is copied under the lock, so
			// disposal runs over a snapshot.
			_owned.Remove(owner);
			IDisposable[] owned;
			lock (list)
				owned = list.ToArray();
			// Disposal runs in reverse order: objects added A then B are disposed B then A.
			for (int i = owned.Length - 1; i >= 0; i--)
				owned[i].Dispose();
		}
	}
}
