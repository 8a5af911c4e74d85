/*
 * Marshals an action and returns a task for its completion.
 */
using System;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	public interface IMarshaller
	{
		Task MarshalAsync(Action action);
	}
}
