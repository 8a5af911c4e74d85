using System;

namespace SYDENOR.Common
{
    /// <summary>A value that can be read and watched, but not set, by its holder's users.</summary>
    public interface IReadOnlyProperty<T>
    {
        event Action<T> ValueChanged;

        bool HasValue { get; }

        T Value { get; }
    }
}
