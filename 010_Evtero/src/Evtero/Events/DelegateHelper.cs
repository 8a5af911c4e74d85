/*
 * Extension helpers that run a callback only when the event is of type T and the callback is
 * non-null; the second form passes the cast event to the callback.
 */
using System;

namespace Evtero.Events
{
	public static class DelegateHelper
	{
		public static void FilterEvent<T>(this Event e, Action action) where T : Event
		{
			if (e is T && action != null)
				action();
		}

		public static void FilterEvent<T>(this Event e, Action<T> action) where T : Event
		{
			var typed = e as T;
			if (typed != null && action != null)
				action(typed);
		}
	}
}
