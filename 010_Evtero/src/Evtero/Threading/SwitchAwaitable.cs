/*
 * Awaitable that holds a SynchronizationContext and hands it to a new SwitchAwaiter.
 */
using System.Threading;

namespace Evtero.Threading
{
	public struct SwitchAwaitable
	{
		private readonly SynchronizationContext _context;

		public SwitchAwaitable(SynchronizationContext context)
		{
			_context = context;
		}

		public SwitchAwaiter GetAwaiter()
		{
			return new SwitchAwaiter(_context);
		}
	}
}
