/*
 * Shorter RetryOnException overloads that forward to the full IExecutionStrategies method, filling
 * in default(T) or the given default value and CancellationToken.None.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
	public static class ExecutionStrategiesExtensions
	{
		public static Task<T> RetryOnException<T, TException>(this IExecutionStrategies strategies,
			Func<Task<T>> funcOfTask, Action<TException> funcOnException)
			where TException : Exception
		{
			return strategies.RetryOnException(funcOfTask, funcOnException, default(T), CancellationToken.None);
		}

		public static Task<T> RetryOnException<T, TException>(this IExecutionStrategies strategies,
			Func<Task<T>> funcOfTask, Action<TException> funcOnException, T defaultValue)
			where TException : Exception
		{
			return strategies.RetryOnException(funcOfTask, funcOnException, defaultValue, CancellationToken.None);
		}
	}
}
