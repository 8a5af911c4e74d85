/*
 * Three strategies choose which dispatcher an active object gets: a new one per object, one shared
 * per type argument, or one shared by all through the object type argument. AODispatcherPool
 * creates every dispatcher and keeps it in a set guarded by a lock. Dispatchers can then be
 * released one at a time or disposed all together.
 */
using System.Collections.Generic;

namespace Evtero.ActiveObject
{
	/// <summary>
	/// Для каждого нового объекта поднимается новый поток
	/// </summary>
	public class AONewDispatcherCreator : IAODispatcherCreator
	{
		#region IAODispatcherCreator implementation

		public IActiveObjectDispatcher CreateAODispatcher ()
		{
			return AODispatcherPool.CreateDispatcher ();
		}

		public void ReleaseAODispatcher (IActiveObjectDispatcher dispatcher)
		{
			AODispatcherPool.ReleaseDispatcher (dispatcher);
		}

		#endregion
	}
	/// <summary>
	/// Создает один поток для одного параметрического типа.
	/// </summary>
	public class AOOnePerTypeDispatcherCreator<T> : IAODispatcherCreator
	{
		static protected readonly IActiveObjectDispatcher dispatcher;

		static AOOnePerTypeDispatcherCreator ()
		{
			// Runs once per closed generic type, so all instances with the same T share this
			// dispatcher. ReleaseAODispatcher below leaves it running.
			dispatcher = AODispatcherPool.CreateDispatcher ();
		}

		#region IAODispatcherCreator implementation

		public IActiveObjectDispatcher CreateAODispatcher ()
		{
			return dispatcher;
		}

		public void ReleaseAODispatcher (IActiveObjectDispatcher dispatcher)
		{
		}

		#endregion
	}

	/// <summary>
	/// Создает один поток для всех объектов.
	/// </summary>
	public class AOStaticDispatcherCreator : AOOnePerTypeDispatcherCreator<object>
	{
	}

	public static class AODispatcherPool
	{
		static HashSet<IActiveObjectDispatcher> dispatcherHolder;

		static AODispatcherPool ()
		{
			dispatcherHolder = new HashSet<IActiveObjectDispatcher> ();
		}
	
		public static IActiveObjectDispatcher CreateDispatcher ()
		{
			IActiveObjectDispatcher res;
			lock (dispatcherHolder) {
				res = new ActiveObjectDispatcher (); 
				dispatcherHolder.Add (res);
			}
			return res;
		}

		public static void ReleaseDispatcher (IActiveObjectDispatcher dispatcher)
		{
			lock (dispatcherHolder) {
				dispatcherHolder.Remove (dispatcher); 
				dispatcher.Dispose ();
			}
		}

		public static void ReleaseAll ()
		{
			// Disposes every pooled dispatcher but leaves each one in the set.
			foreach (var dispatcher in dispatcherHolder) {
				dispatcher.Dispose ();
			}
		}
	}
}
