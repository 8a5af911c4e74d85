/*
 * Supplies the current UTC time through a method and a maximum DateTime through a property.
 */
using System;

namespace SYDENOR.Common.Time
{
    public interface IDateTimeService
    {
        DateTime UtcNow();

        DateTime MaxValue { get; }

    }
}
