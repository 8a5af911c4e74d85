/*
 * Read-only value with a HasValue flag and a ValueChanged event carrying a T.
 */
using System;

namespace SYDENOR.Common
{
    public interface IReadOnlyProperty<T>
    {
        event Action<T> ValueChanged;

        bool HasValue { get; }

        T Value { get; }
    }
}
