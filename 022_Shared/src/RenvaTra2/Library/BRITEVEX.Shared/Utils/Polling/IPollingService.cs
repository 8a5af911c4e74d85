/*
 * Disposable service that creates tasks polling an async function at an interval; runImmediately
 * defaults to true.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.Polling
{
    public interface IPollingService : IDisposable
    {
        IPollingTask<T> CreatePollingTask<T>(TimeSpan pollInterval, Func<CancellationToken, Task<T>> pollingFunction,
            bool runImmediately = true);
    }
}
