using System;

namespace Evtero.ActiveObject
{
	/// <summary>Runs queued routines one after another on its own thread.</summary>
	public interface IActiveObjectDispatcher : IDisposable
	{
		/// <summary>Queues the routine; the returned object is signalled once it has run.</summary>
		SyncObject AddForExecuteSync (Action routine);

		void AddForExecute (Action routine);
	}
}
