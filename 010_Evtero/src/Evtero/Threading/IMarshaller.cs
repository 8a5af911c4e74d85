using System;
using System.Threading.Tasks;

namespace Evtero.Threading
{
	/// <summary>
	/// Something that runs actions on its own thread (a thread environment, the game).
	/// Every IThreadEnvironment is one: its MarshalAsync posts to its synchronization context.
	/// </summary>
	public interface IMarshaller
	{
		/// <summary>Posts the action to the marshaller's thread; the task ends when the action has run.</summary>
		Task MarshalAsync(Action action);
	}
}
