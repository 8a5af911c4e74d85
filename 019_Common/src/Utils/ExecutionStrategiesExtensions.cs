using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
	/// <summary>
	/// RetryOnException as other versions call it (TimeBonusesService, UserBonusApiProvider), without a token: the strategy's own
	/// RetryOnException with its default retries, the type's default as the value when every try fails, and no token.
	/// </summary>
	public static class ExecutionStrategiesExtensions
	{
		public static Task<T> RetryOnException<T, TException>(this IExecutionStrategies strategies,
			Func<Task<T>> funcOfTask, Action<TException> funcOnException)
			where TException : Exception
		{
			return strategies.RetryOnException(funcOfTask, funcOnException, default(T), CancellationToken.None);
		}

		/// <summary>The same with the value of a call that keeps failing given (UserBonusApiProvider: no bonuses).</summary>
		public static Task<T> RetryOnException<T, TException>(this IExecutionStrategies strategies,
			Func<Task<T>> funcOfTask, Action<TException> funcOnException, T defaultValue)
			where TException : Exception
		{
			return strategies.RetryOnException(funcOfTask, funcOnException, defaultValue, CancellationToken.None);
		}
	}
}
