/*
 * Wraps async delegates so that a Core.AppException is logged and replaced by a fallback: a given
 * value, a sync or async callback, or both. Each method awaits the delegate inside a try block.
 * Only Core.AppException is caught, so other exception types propagate unchanged. Every caught
 * exception goes through LogException and the shared static logger before the fallback runs.
 * IgnoreCancellation hands its delegate to IgnoreException with OperationCanceledException.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
	public partial class BasicExecutionStrategies : IBasicExecutionStrategies
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BasicExecutionStrategies", null);

		public async Task<T> ReturnOnRecoverableException<T>(Func<Task<T>> funcOfTask, T value)
		{
			try
			{
				return await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				return value;
			}
		}

		public async Task<T> ReturnOnException<T>(Func<Task<T>> funcOfTask, T value, Func<Core.AppException, bool> predicate = null)
		{
			try
			{
				return await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				// With no predicate, every AppException yields the fallback value. With a
				// predicate, only exceptions it accepts do; the rest are rethrown after being
				// logged.
				if (predicate == null || predicate(ex))
				{
					return value;
				}
				// A bare throw keeps the original stack trace of the exception.
				throw;
			}
		}

		public async Task ExecuteOnRecoverableException(Func<Task> funcOfTask, Action action)
		{
			try
			{
				await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				action.Invoke();
			}
		}

		public async Task ExecuteOnRecoverableException(Func<Task> funcOfTask, Func<Task> onException)
		{
			try
			{
				await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				await onException.Invoke();
			}
		}

		public async Task<T> ExecuteOnRecoverableException<T>(Func<Task<T>> funcOfTask, Func<Task> onException, T defVal = default(T))
		{
			try
			{
				return await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				// The callback is awaited before defVal is returned, so an exception from the
				// callback propagates instead of the default.
				await onException.Invoke();
				return defVal;
			}
		}

		public async Task<T> ExecuteOnRecoverableException<T>(Func<Task<T>> funcOfTask, Action<Core.AppException> onException, T defVal = default(T))
		{
			try
			{
				return await funcOfTask.Invoke();
			}
			catch (Core.AppException ex)
			{
				LogException(ex);
				onException.Invoke(ex);
				return defVal;
			}
		}

		public Task IgnoreCancellation(Func<Task> action)
		{
			return IgnoreException<OperationCanceledException>(action);
		}

		private static void LogException(Exception e)
		{
			// The exception's type name is the message, and the exception itself is passed to the
			// logger alongside it.
			Log.Error(e.GetType().Name, e);
		}
	}
}
