/*
 * Async wrappers that run a delegate returning a task and react to one chosen exception type, by
 * swallowing it, returning a fallback value, or running a handler. The delegate is invoked inside
 * the try, so a synchronous throw before a task is returned is handled like a faulted task. A
 * predicate, when given, decides whether a caught exception is handled; one it rejects is rethrown
 * with throw;, which keeps its stack trace. Exceptions of other types always propagate.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
	public partial class BasicExecutionStrategies
	{
		public Task<T> ReturnOnRecoverableException<T>(Func<Task<T>> funcOfTask)
		{
			// Passes default(T) as the fallback, for example 0 for int or null for a reference
			// type.
			return ReturnOnRecoverableException(funcOfTask, default(T));
		}

		public async Task IgnoreException<TException>(Func<Task> action, Func<TException, bool> func = null)
			where TException : Exception
		{
			try
			{
				await action();
			}
			catch (TException e)
			{
				if (func == null || func(e))
					return;
				throw;
			}
		}

		public async Task<T> IgnoreException<TException, T>(Func<Task<T>> action, T defVal = default(T), Func<TException, bool> func = null)
			where TException : Exception
		{
			try
			{
				return await action();
			}
			catch (TException e)
			{
				if (func == null || func(e))
					return defVal;
				throw;
			}
		}

		public Task ExecuteOnException<TException>(Func<Task> action, Func<Task> toDoOnException, Func<TException, bool> predicate = null)
			where TException : Exception
		{
			// Adapts a handler that ignores the exception to the overload that receives it.
			return ExecuteOnException<TException>(action, e => toDoOnException(), predicate);
		}

		public async Task ExecuteOnException<TException>(Func<Task> action, Func<TException, Task> toDoOnException, Func<TException, bool> predicate = null)
			where TException : Exception
		{
			try
			{
				await action();
			}
			catch (TException e)
			{
				if (predicate != null && !predicate(e))
					throw;
				await toDoOnException(e);
			}
		}

		public Task<T> ExecuteOnException<TException, T>(Func<Task<T>> action, Func<Task> toDoOnException, Func<TException, bool> predicate = null, T defaultVal = default(T))
			where TException : Exception
		{
			return ExecuteOnException<TException, T>(action, e => toDoOnException(), predicate, defaultVal);
		}

		public async Task<T> ExecuteOnException<TException, T>(Func<Task<T>> action, Func<TException, Task> toDoOnException, Func<TException, bool> predicate = null, T defaultVal = default(T))
			where TException : Exception
		{
			try
			{
				return await action();
			}
			catch (TException e)
			{
				if (predicate != null && !predicate(e))
					throw;
				// If the handler itself throws, that exception escapes and defaultVal is not
				// returned.
				await toDoOnException(e);
				return defaultVal;
			}
		}

		public async Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask, Action<TException> onException, T value)
			where TException : Exception
		{
			try
			{
				return await funcOfTask();
			}
			catch (TException ex)
			{
				// There is no predicate here: every TException runs onException and returns value.
				onException(ex);
				return value;
			}
		}

		public Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask)
			where TException : Exception
		{
			// Resolves to the overload that takes a value, with no predicate, so every TException
			// returns default(T).
			return ReturnOnException<TException, T>(funcOfTask, default(T));
		}

		public async Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask, T value, Func<TException, bool> predicate = null)
			where TException : Exception
		{
			try
			{
				return await funcOfTask();
			}
			catch (TException ex)
			{
				if (predicate == null || predicate(ex))
				{
					return value;
				}
				throw;
			}
		}
	}
}
