/*
 * Disposable dispatcher accepting routines to run; one overload returns a sync object.
 */
using System;

namespace Evtero.ActiveObject
{
	public interface IActiveObjectDispatcher : IDisposable
	{
		SyncObject AddForExecuteSync (Action routine);

		void AddForExecute (Action routine);
	}
}
