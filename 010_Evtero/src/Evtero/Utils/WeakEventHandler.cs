/*
 * Exposes weak event handler factories under Evtero.Utils by forwarding both overloads, without
 * and with an event argument, unchanged to Evtero.WeakEventHandler.Make.
 */
using System;

namespace Evtero.Utils
{
	public static class WeakEventHandler
	{
		public static WeakEventHandler<S, T> Make<S, T>(S source, T target, Action<T> action, Action<S, Action> unsubscribe)
			where T : class
		{
			return global::Evtero.WeakEventHandler.Make(source, target, action, unsubscribe);
		}

		public static WeakEventHandler<S, T, P> Make<S, T, P>(S source, T target, Action<T, P> action, Action<S, Action<P>> unsubscribe)
			where T : class
		{
			return global::Evtero.WeakEventHandler.Make(source, target, action, unsubscribe);
		}
	}
}
