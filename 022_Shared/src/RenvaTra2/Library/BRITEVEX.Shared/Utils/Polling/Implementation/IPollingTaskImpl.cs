/*
 * Internal per-task polling state: a settable interval and elapsed time, plus Poll.
 */
using System;

namespace SYDENOR.Common.Utils.Polling.Implementation
{
    interface IPollingTaskImpl
    {
        TimeSpan Interval { get; set; }
        TimeSpan Elapsed { get; set; }

        void Poll();
    }
}
