/*
 * Keeps a cursor over a fixed, non-empty list of items, each optionally paired with an async
 * action. Callers advance with MoveNext or jump with MoveToIndex. They can also read neighbouring
 * positions, list everything except the current item, and run the current item's action.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace NewMinigameEngine.Helpers
{
	public class ItemSwitcher<T> where T : class
	{
		private readonly List<KeyValuePair<T, Func<Task>>> _items;

		public ItemSwitcher(List<KeyValuePair<T, Func<Task>>> items)
		{
			if (!items.Any())
			{
				throw new ArgumentException("Collection is empty.");
			}

			_items = items;
		}

		public ItemSwitcher(IEnumerable<T> items)
		{
			if (!items.Any())
			{
				throw new ArgumentException("Collection is empty.");
			}

			_items = new List<KeyValuePair<T, Func<Task>>>();
			foreach (var s in items)
			{
				_items.Add(new KeyValuePair<T, Func<Task>>(s, null));
			}
		}

		public T CurrentItem { get { return GetByIndex(CurrentIndex); } }
		public int CurrentIndex { get; private set; }

		public T PreviousItem { get { return GetByIndex(PreviousIndex); } }
		/// <summary>
		/// This is -1 at index 0, so PreviousItem needs CurrentIndex to be at least 1.
		/// </summary>
		public int PreviousIndex { get { return CurrentIndex - 1; } }

		public int NextIndex { get { return CurrentIndex + 1; } }

		public int Count { get { return _items.Count; } }

		/// <summary>
		/// Stops at the last item and returns whether another move is possible. With 3 items
		/// starting at 0, successive calls return true (now at 1), false (at 2), false (still at
		/// 2).
		/// </summary>
		public bool MoveNext()
		{
			if (NextIndex < _items.Count)
				CurrentIndex++;

			return NextIndex < _items.Count;
		}

		public T GetByIndex(int index)
		{
			return _items[index].Key;
		}

		public void MoveToIndex(int index)
		{
			if (index < 0 || index > _items.Count)
			{
				throw new ArgumentOutOfRangeException();
			}

			CurrentIndex = index;
		}

		public IEnumerable<T> GetUnselectedItems()
		{
			// The result has Count - 1 slots. count becomes 1 once the current index is passed,
			// which shifts later items down one slot. With 4 items and current 1, the keys at 0, 2
			// and 3 land in slots 0, 1 and 2.
			var items = new T[_items.Count - 1];
			var count = 0;
			for (int i = 0; i < _items.Count; i++)
			{
				if (i == CurrentIndex)
				{
					count++;
					continue;
				}

				items[i - count] = _items[i].Key;
			}

			return items;
		}

		public IEnumerable<int> GetUnselectedIndexes()
		{
			// This uses the same shifting as GetUnselectedItems but yields positions. For example,
			// it yields 0, 2, 3 when the current index is 1 of 4.
			var items = new int[_items.Count - 1];
			var count = 0;
			for (int i = 0; i < _items.Count; i++)
			{
				if (i == CurrentIndex)
				{
					count++;
					continue;
				}

				items[i - count] = i;
			}

			return items;
		}

		public Task RunCurActionAsync()
		{
			var it = _items[CurrentIndex];
			// Items built from the plain enumerable have no action, so an already completed task
			// is returned instead.
			if(it.Value == null)
			{
				return Task.FromResult<object>(null);
			}

			return _items[CurrentIndex].Value();
		}
	}
}
