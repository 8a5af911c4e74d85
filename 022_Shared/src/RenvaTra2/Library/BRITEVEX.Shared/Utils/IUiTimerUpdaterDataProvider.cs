/*
 * Provides the remaining time shown by a UI timer.
 */
using System;

namespace SYDENOR.Common.Utils
{
    public interface IUiTimerUpdaterDataProvider
    {
        TimeSpan GetRemainingTime { get; }
    }
}
