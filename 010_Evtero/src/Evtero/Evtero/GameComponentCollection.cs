/*
 * Keeps components in insertion order, rejects nulls and duplicates, and raises an event on each
 * add and each successful remove so an owner can set them up or tear them down. Updateable and
 * Drawable return fresh arrays, filtered and sorted by order.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Evtero
{
	public class GameComponentCollection<T> : IReadOnlyGameComponentCollection<T> where T : GameComponent
	{
		private readonly List<T> _all = new List<T>();

		public event Action<T> ComponentAdded;

		public event Action<T, ComponentRemoveMode> ComponentRemoved;

		public IReadOnlyList<T> All
		{
			get { return _all; }
		}

		public int Count
		{
			get { return _all.Count; }
		}

		public IUpdateable[] Updateable
		{
			// Only Enabled components, sorted by UpdateOrder; Drawable likewise keeps Visible ones
			// sorted by DrawOrder.
			get { return Sort(_all.Where(c => c.Enabled).Cast<IUpdateable>(), c => c.UpdateOrder); }
		}

		public IDrawable[] Drawable
		{
			get { return Sort(_all.OfType<IDrawable>().Where(c => c.Visible), c => c.DrawOrder); }
		}

		public bool Contains(T component)
		{
			return _all.Contains(component);
		}

		public void Add(T component)
		{
			if (component == null)
				throw new ArgumentNullException("component");
			if (_all.Contains(component))
				throw new InvalidOperationException("Component is already in the collection");

			_all.Add(component);
			if (ComponentAdded != null)
				ComponentAdded(component);
		}

		public bool Remove(T component, ComponentRemoveMode mode)
		{
			if (!_all.Remove(component))
				return false;

			if (ComponentRemoved != null)
				ComponentRemoved(component, mode);
			return true;
		}

		public void Clear(ComponentRemoveMode mode)
		{
			// Walking backwards keeps each removal from shifting the indices still to visit.
			for (int i = _all.Count - 1; i >= 0; i--)
				Remove(_all[i], mode);
		}

		private static TItem[] Sort<TItem>(IEnumerable<TItem> items, Func<TItem, int> order)
		{
			TItem[] array = items.ToArray();
			// The stable sort keeps insertion order among equal orders; Array.Sort may reorder
			// them.
			if (GameComponentCollectionOptions.StableSort)
				return array.OrderBy(order).ToArray();

			Array.Sort(array, (a, b) => order(a).CompareTo(order(b)));
			return array;
		}
	}
}
