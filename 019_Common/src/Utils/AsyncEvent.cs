/*
 * An event whose handlers return tasks; Fire awaits them one at a time in subscription order.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Evtero.Ext;

namespace SYDENOR.Common.Utils
{
	public class AsyncEvent<T>
	{
		public event Func<T, Task> Fired
		{
			add
			{
				Func<T, Task> comparand;
				Func<T, Task> value2 = _fired;
				// Compare-and-swap loop: it retries when another thread changed _fired between the
				// read and the exchange.
				do
				{
					comparand = value2;
					value2 = Interlocked.CompareExchange(ref _fired, 
						(Func<T, Task>)Delegate.Combine(comparand, value), comparand);
				}
				while (value2 != comparand);
			}
			remove
			{
				Func<T, Task> comparand;
				Func<T, Task> value2 = _fired;
				do
				{
					comparand = value2;
					value2 = Interlocked.CompareExchange(ref _fired, 
						(Func<T, Task>)Delegate.Remove(comparand, value), comparand);
				}
				while (value2 != comparand);
			}
		}
		
		public async Task Fire(T t)
		{
			var del = _fired.GetInvocationList().Cast<Func<T, Task>>();

			// A handler that throws stops the handlers after it from running.
			foreach (var task in del)
				await task(t);
		}
		
		/// <summary>
		/// Starts with a no-op handler, so Fire has a list to read before anything subscribes.
		/// </summary>
		private Func<T, Task> _fired = _ => TaskUtils.CompletedTask;
	}
}
