/*
 * Keeps cancellable items in registration order, so the most recent one can be read or cancelled.
 * Register and Unregister raise Updated after every change. CancelLast calls Cancel on the newest
 * item but leaves it in the list until Unregister is called.
 */
using System;
using System.Collections.Generic;
using Evtero;

namespace SYDENOR.Common.Navigation
{
	public class NavigationStack : INavigationStack
	{
		readonly LinkedList<ICancellable> _stack;

		public bool IsEmpty => _stack.Count == 0;
		/// <summary>
		/// Starts with an empty handler, so raising it needs no null check even without
		/// subscribers.
		/// </summary>
		public event Action Updated = () => { };

		public NavigationStack()
		{
			_stack = new LinkedList<ICancellable>();
		}

		public void Register(ICancellable item)
		{
			_stack.AddLast(item);
			Updated();
		}

		public void Unregister(ICancellable item)
		{
			// LinkedList.Remove drops only the first matching entry, and Updated still fires when
			// the item was not present.
			_stack.Remove(item);
			Updated();
		}

		public ICancellable Last()
		{
			return IsEmpty
				? null
				: _stack.Last.Value;
		}

		public bool CancelLast()
		{
			if (IsEmpty)
			{
				return false;
			}
			_stack.Last.Value.Cancel();
			return true;
		}
	}
}
