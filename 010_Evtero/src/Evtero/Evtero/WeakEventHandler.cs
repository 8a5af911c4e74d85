/*
 * Event handlers that read their target through the base's WeakReference. Each wrapper makes one
 * delegate in its constructor, handed out by Handler and by an implicit conversion; when raised,
 * it calls the action with the target while the target exists, and otherwise calls the unsubscribe
 * callback with the source and that same delegate so it can be taken off the event. The second
 * class does the same for one-parameter events, and the static class infers the type arguments.
 */
using System;

namespace Evtero
{
	public class WeakEventHandler<S, T> : WeakEventHandlerBase<S> where T : class
	{
		private readonly Action<T> _action;
		private readonly Action<S, Action> _unsubscribe;
		private readonly Action _handler;

		public WeakEventHandler(S source, T target, Action<T> action, Action<S, Action> unsubscribe)
			: base(source, target)
		{
			_action = action;
			_unsubscribe = unsubscribe;
			_handler = Invoke;
		}

		public Action Handler
		{
			get { return _handler; }
		}

		private void Invoke()
		{
			// A collected target makes the cast give null, which leads to unsubscribing rather
			// than calling the action; without an unsubscribe callback the call does nothing.
			T target = WeakReference.Target as T;
			if (target != null)
				_action(target);
			else if (_unsubscribe != null)
				_unsubscribe(Source, _handler);
		}

		public static implicit operator Action(WeakEventHandler<S, T> handler)
		{
			// A null wrapper converts to a null delegate.
			return handler == null ? null : handler._handler;
		}
	}

	public class WeakEventHandler<S, T, P> : WeakEventHandlerBase<S> where T : class
	{
		private readonly Action<T, P> _action;
		private readonly Action<S, Action<P>> _unsubscribe;
		private readonly Action<P> _handler;

		public WeakEventHandler(S source, T target, Action<T, P> action, Action<S, Action<P>> unsubscribe)
			: base(source, target)
		{
			_action = action;
			_unsubscribe = unsubscribe;
			_handler = Invoke;
		}

		public Action<P> Handler
		{
			get { return _handler; }
		}

		private void Invoke(P param)
		{
			T target = WeakReference.Target as T;
			if (target != null)
				_action(target, param);
			else if (_unsubscribe != null)
				_unsubscribe(Source, _handler);
		}

		public static implicit operator Action<P>(WeakEventHandler<S, T, P> handler)
		{
			return handler == null ? null : handler._handler;
		}
	}

	public static class WeakEventHandler
	{
		public static WeakEventHandler<S, T> Make<S, T>(S source, T target, Action<T> action, Action<S, Action> unsubscribe)
			where T : class
		{
			return new WeakEventHandler<S, T>(source, target, action, unsubscribe);
		}

		public static WeakEventHandler<S, T, P> Make<S, T, P>(S source, T target, Action<T, P> action, Action<S, Action<P>> unsubscribe)
			where T : class
		{
			return new WeakEventHandler<S, T, P>(source, target, action, unsubscribe);
		}
	}
}
