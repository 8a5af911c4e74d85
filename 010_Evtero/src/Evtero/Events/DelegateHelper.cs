using System;

namespace Evtero.Events
{
	/// <summary>
	/// Hands an event on to a handler only when it is of the wanted kind (e.g. a node's touch handler that acts on UpEvent only).
	/// </summary>
	public static class DelegateHelper
	{
		/// <summary>Calls the action when the event is a <typeparamref name="T"/>.</summary>
		public static void FilterEvent<T>(this Event e, Action action) where T : Event
		{
			if (e is T && action != null)
				action();
		}

		/// <summary>Calls the action with the event when it is a <typeparamref name="T"/>.</summary>
		public static void FilterEvent<T>(this Event e, Action<T> action) where T : Event
		{
			var typed = e as T;
			if (typed != null && action != null)
				action(typed);
		}
	}
}
