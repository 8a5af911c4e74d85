/*
 * Async wrappers that run a delegate and turn a matching exception into a fallback value, a side
 * action, or a silent return. A predicate, where one is offered, narrows which caught exceptions
 * are handled; any exception that fails the predicate is rethrown unchanged. Exceptions of other
 * types always pass through.
 */
using System;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils
{
    public class BasicExecutionStrategies
    {
        /// <summary>
        /// Any AppException from the awaited task yields the given value; no filter is applied.
        /// </summary>
        public async Task<T> ReturnOnRecoverableException<T>(Func<Task<T>> funcOfTask, T value)
        {
            try
            {
                return await funcOfTask();
            }
            catch (AppException)
            {
                return value;
            }
        }

        public async Task<T> ReturnOnException<TException, T>(Func<Task<T>> funcOfTask, T value,
            Func<TException, bool> predicate = null) where TException : Exception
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
                // A bare throw rethrows the same exception object and keeps its original stack
                // trace.
                throw;
            }
        }

        /// <summary>
        /// This is the same as the generic overload with TException fixed to AppException, so
        /// callers can omit the exception type argument.
        /// </summary>
        public async Task<T> ReturnOnException<T>(Func<Task<T>> funcOfTask, T value,
            Func<AppException, bool> predicate = null)
        {
            try
            {
                return await funcOfTask();
            }
            catch (AppException ex)
            {
                if (predicate == null || predicate(ex))
                {
                    return value;
                }
                throw;
            }
        }

        /// <summary>
        /// The action runs synchronously inside the catch block; if it throws, that exception
        /// replaces the AppException.
        /// </summary>
        public async Task ExecuteOnRecoverableException(Func<Task> funcOfTask, Action action)
        {
            try
            {
                await funcOfTask();
            }
            catch (AppException)
            {
                action();
            }
        }

        /// <summary>
        /// defVal is returned only after onException has completed; if onException throws or
        /// faults, that exception propagates instead.
        /// </summary>
        public async Task<T> ExecuteOnRecoverableException<T>(Func<Task<T>> funcOfTask, Func<Task> onException,
            T defVal = default(T))
        {
            try
            {
                return await funcOfTask();
            }
            catch (AppException)
            {
                await onException();

                return defVal;
            }
        }

        /// <summary>
        /// OperationCanceledException also matches its subclasses, such as TaskCanceledException,
        /// so those are swallowed too.
        /// </summary>
        public Task IgnoreCancellation(Func<Task> action)
        {
            return IgnoreException<OperationCanceledException>(action);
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

        /// <summary>
        /// Matching exceptions produce defVal, as in ReturnOnException, but the exception type must
        /// be named explicitly.
        /// </summary>
        public async Task<T> IgnoreException<TException, T>(Func<Task<T>> action, T defVal,
            Func<TException, bool> func = null) where TException : Exception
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

        public async Task ExecuteOnException<TException>(Func<Task> action, Func<Task> toDoOnException,
            Func<TException, bool> predicate = null) where TException: Exception
        {
            try
            {
                await action();
            }
            catch (TException e)
            {
                if (predicate == null ||predicate(e))
                    await toDoOnException();
                else
                    throw;
            }
        }

        public async Task<T> ExecuteOnException<TException, T>(Func<Task<T>> action, Func<Task> toDoOnException,
            Func<TException, bool> predicate = null, T defaultVal = default(T)) where TException : Exception
        {
            try
            {
                return await action();
            }
            catch (TException e)
            {
                if (predicate == null || predicate(e))
                    await toDoOnException();
                else
                    throw;
                return defaultVal;
            }
        }
    }
}
