/*
 * Pairs an implementation object with a dispatcher obtained from a creator strategy. By default
 * that is one dispatcher shared per type T. The dispatcher goes back to the same creator on
 * Dispose.
 */
using System;

namespace Evtero.ActiveObject
{
	public class ActiveObject<T> : IDisposable
	{
		protected IActiveObjectDispatcher dispatcher;
		protected IAODispatcherCreator dispatcherCreator;
		protected T implementation;

		public ActiveObject (T impl) : this(impl, new AOOnePerTypeDispatcherCreator<T>())
		{
		}

		public ActiveObject (T impl, IAODispatcherCreator dispatcherCreator)
		{
			implementation = impl;
			this.dispatcherCreator = dispatcherCreator;
			dispatcher = dispatcherCreator.CreateAODispatcher ();
		}

		public IActiveObjectDispatcher Dispatcher {
			get {
				return dispatcher;
			}
		}

		public T Implementation {
			get {
				return implementation;
			}
		}

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		bool isDisposed;

		public bool IsDisposed {
			get {
				return isDisposed;
			}
		}
		/// <summary>
		/// The dispatcher is released only on the first call, and only when disposing is true;
		/// later calls do nothing.
		/// </summary>
		protected virtual void Dispose (bool disposing)
		{
			if (!isDisposed) {
				if (disposing) {
					dispatcherCreator.ReleaseAODispatcher (dispatcher);
				}
				isDisposed = true;
			}
		}
	}
}
