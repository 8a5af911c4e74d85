using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.Polling
{
    public interface IPollingTask<T> : IDisposable
    {
        TimeSpan Interval { get; set; }
        Task<T> GetData(CancellationToken cancellationToken = default(CancellationToken));
        Task<T> GetDataSafe(CancellationToken cancellationToken, T defaultVal);
        event Action DataUpdated;
        DateTime LastUpdateTime { get; }
    }
}
