/*
 * Carries either a completed value or a cancellation: the parameterless constructor leaves
 * IsCompleted false, meaning cancelled, and reading Result then throws InvalidOperationException.
 */
using System;

namespace SYDENOR.Common.UI
{
    public class OperationResult<T> : IOperationResult
    {
        readonly T _result;
        public readonly bool IsCompleted;

        public OperationResult()
        {
        }

        public OperationResult(T result)
        {
            _result = result;
            IsCompleted = true;
        }

        public T Result
        {
            get
            {
                if (!IsCompleted)
                {
                    throw new InvalidOperationException("Result is undefined in Cancelled result");
                }
                return _result;
            }
        }

        public bool IsCancelled
        {
            get { return !IsCompleted; }
        }
    }
}
