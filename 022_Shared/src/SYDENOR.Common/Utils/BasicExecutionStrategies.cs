/*
 * Declares async wrappers that run an operation and deal with its exceptions. A wrapper can call a
 * handler for a given exception type, handle recoverable errors, ignore cancellation or an
 * exception type, or return a given value instead. Predicates, null by default, narrow which
 * exceptions are handled, and overloads that return a result carry a fallback value that defaults
 * to default(T).
 */
using Core;
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
    public interface IBasicExecutionStrategies
    {
        /// <summary>
        /// The four ExecuteOnException overloads differ in whether the action returns a value and
        /// whether the handler receives the caught exception.
        /// </summary>
        Task<T> ExecuteOnException<TException, T>(
            Func<Task<T>> action,
            Func<Task> toDoOnException,
            Func<TException, bool> predicate = null,
            T defaultVal = default(T))
                where TException : Exception;

        Task<T> ExecuteOnException<TException, T>(
            Func<Task<T>> action,
            Func<TException, Task> toDoOnException,
            Func<TException, bool> predicate = null,
            T defaultVal = default(T))
                where TException : Exception;

        Task ExecuteOnException<TException>(
            Func<Task> action,
            Func<TException, Task> toDoOnException,
            Func<TException, bool> predicate = null)
                where TException : Exception;

        Task ExecuteOnException<TException>(
            Func<Task> action,
            Func<Task> toDoOnException,
            Func<TException, bool> predicate = null)
                where TException : Exception;

        Task ExecuteOnRecoverableException(Func<Task> funcOfTask, Action action);
        Task ExecuteOnRecoverableException(Func<Task> funcOfTask, Func<Task> action);
        /// <summary>
        /// In this overload the handler receives an AppException; the neighbouring overloads take a
        /// plain Action or Func&lt;Task&gt; with no exception argument.
        /// </summary>
        Task<T> ExecuteOnRecoverableException<T>(Func<Task<T>> funcOfTask, Action<AppException> onException, T defVal = default(T));

        Task<T> ExecuteOnRecoverableException<T>(Func<Task<T>> funcOfTask, Func<Task> onException, T defVal = default(T));

        Task IgnoreCancellation(Func<Task> action);

        Task<T> IgnoreException<TException, T>(Func<Task<T>> action, T defVal = default(T), Func<TException, bool> func = null)
            where TException: Exception;

        Task IgnoreException<TException>(Func<Task> action, Func<TException, bool> func = null)
            where TException: Exception;

        Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask, Action<TException> onException, T value)
            where TException: Exception;

        /// <summary>
        /// This overload filters on AppException only, while the one below handles any exception
        /// type given as TException.
        /// </summary>
        Task<T> ReturnOnException<T>(Func<Task<T>> funcOfTask, T value, Func<AppException, bool> predicate = null);

        Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask, T value, Func<TException, bool> predicate = null)
            where TException : Exception;

        Task<T> ReturnOnRecoverableException<T>(Func<Task<T>> funcOfTask, T value);
    }
}
