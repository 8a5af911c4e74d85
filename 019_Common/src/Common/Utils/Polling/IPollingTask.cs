/*
 * Handle to a repeatedly polled value: await it, with or without a fallback, adjust the interval,
 * and learn when and at what time it last updated.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.Polling
{
	public interface IPollingTask<T> : IDisposable
	{
		TimeSpan Interval { get; set; }
		Task<T> GetData(CancellationToken cancellationToken = default(CancellationToken));
		event Action DataUpdated;
		DateTime LastUpdateTime { get; }
		Task<T> GetDataSafe(CancellationToken cancellationToken, T defaultVal);
	}
}
