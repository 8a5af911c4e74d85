/*
 * Caches the result of an async polling function and refreshes it on each Poll call. GetData
 * returns the cached value once a non-null result has arrived. Otherwise it reuses an in-flight
 * call or starts a new one. _currentTask is the shared in-flight marker that keeps calls from
 * overlapping. Poll runs the function with the task's own token, raises DataUpdated on success and
 * catches every failure. Dispose cancels that token and raises Disposing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace SYDENOR.Common.Utils.Polling.Implementation
{
	internal class PollingTask<T> : IPollingTask<T>, IPollingTaskImpl
	{
		private readonly Func<CancellationToken, Task<T>> _pollingFunction;
		private T _data;
		/// <summary>
		/// Set only when a result is non-null, so a null result is never treated as cached and the
		/// next GetData polls again.
		/// </summary>
		private bool _hasData;
		private Task<T> _currentTask;
		private readonly CancellationTokenSource _cancellationTokenSource;
		/// <summary>
		/// Returns defaultVal only when GetData throws AppException; other exception types
		/// propagate.
		/// </summary>
		public async Task<T> GetDataSafe(CancellationToken cancellationToken, T defaultVal)
		{
			try
			{
				return await GetData(cancellationToken);
			}
			catch (AppException)
			{
				return defaultVal;
			}
		}
		public Task<T> GetData(CancellationToken cancellationToken)
		{
			// Once a non-null result exists, callers get it immediately, however old it is;
			// refreshes come only through Poll.
			if (_hasData)
			{
				return Task.FromResult(_data);
			}

			// Joins the in-flight call instead of starting a second one; this caller's token is
			// not applied to it.
			if (_currentTask != null)
			{
				return _currentTask;
			}

			return PollImpl(cancellationToken);
		}

		public event Action DataUpdated;
		public event Action Disposing;

		public DateTime LastUpdateTime { get; private set; }

		public PollingTask(TimeSpan pollInterval, Func<CancellationToken, Task<T>> pollingFunction)
		{
			Interval = pollInterval;
			_pollingFunction = pollingFunction;
			_cancellationTokenSource = new CancellationTokenSource();
		}

		public void Dispose()
		{
			// Cancels the token passed to calls started by Poll, so an in-flight call that
			// observes it can stop.
			_cancellationTokenSource.Cancel();
			_cancellationTokenSource.Dispose();
			Disposing.Invoke();
		}

		public TimeSpan Interval { get; set; }
		public TimeSpan Elapsed { get; set; }

		private async Task<T> PollImpl(CancellationToken cancellationToken)
		{
			// Stored before awaiting so that concurrent GetData or Poll calls see a call in
			// flight.
			_currentTask = _pollingFunction(cancellationToken);
			try
			{
				var data = await _currentTask;
				_data = data;
				_hasData = data != null;
				// Timestamp in UTC, taken only when the call succeeds.
				LastUpdateTime = DateTime.UtcNow;
				return _data;
			}
			finally
			{
				// Clears the in-flight marker whether the call succeeded or threw.
				_currentTask = null;
			}
		}

		/// <summary>
		/// Declared async void, so nothing can await it; failures are caught below and never reach
		/// the caller.
		/// </summary>
		public async void Poll()
		{
			// Skips this tick if a call is already in flight.
			if (_currentTask != null)
			{
				return;
			}
			try
			{
				var cancellationToken = _cancellationTokenSource.Token;
				_currentTask = PollImpl(cancellationToken);
				await _currentTask;
				// If Dispose cancelled the token during the await, this throws and DataUpdated is
				// not raised.
				cancellationToken.ThrowIfCancellationRequested();
				if (DataUpdated != null)
				{
					DataUpdated();
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				_currentTask = null;
			}
		}
	}
}
