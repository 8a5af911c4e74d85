/*
 * A pass that collects items of T and processes them once. Do calls DoPass only when items were
 * added and then clears the list, so items must be added again before every Do.
 */
using System.Collections.Generic;

namespace Evtero
{
	public abstract class AbstractPass<T> : AbstractPass where T : class
	{
		protected readonly List<T> items;

		protected AbstractPass(int capacity)
		{
			items = new List<T>(capacity);
		}

		public void Add(T item)
		{
			// Null and already-present items are ignored, so each item is processed at most once
			// per Do.
			if (item != null && !items.Contains(item))
				items.Add(item);
		}

		public void Remove(T item)
		{
			items.Remove(item);
		}

		public override void Do(GameTime time)
		{
			if (items.Count == 0)
				return;
			DoPass(time);
			items.Clear();
		}

		protected abstract void DoPass(GameTime time);
	}
}
