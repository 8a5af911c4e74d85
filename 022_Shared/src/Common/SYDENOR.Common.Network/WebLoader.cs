/*
 * Downloads a URL into a stream, either directly or through a TaskQueuer sized by the configured
 * parallel download amount. Errors and cancellation are logged and turned into a null result, so
 * callers must check for null. A successful stream gets the configured read timeout where the
 * stream allows it.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Cache;
using Core.Http;
using Evtero.Src.Network;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using XLog;
using Core.Utils;

namespace SYDENOR.Common.Network
{
	public class WebLoader : IWebLoader
	{
		private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(WebLoader)}");
		private readonly HttpClientFactory _httpClientFactory;

		private readonly TimeSpan _timeout;
		private readonly TaskQueuer _queuer;

		public WebLoader(
			HttpClientFactory httpClientFactory,
			TimeSpan timeout,
			IWebLoaderSettings settings)
		{
			_httpClientFactory = httpClientFactory;
			_timeout = timeout;
			_queuer = new TaskQueuer(settings.ParallelDownloadsAmount);
		}

		public Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken))
		{
			return LoadInternal(url, cancellationToken);
		}

		public Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken))
		{
			// The queued form runs the same load once the queuer starts it, and the token is also
			// handed to the queuer.
			return _queuer.PerformInQueue(
				() => LoadInternal(url, cancellationToken),
				cancellationToken,
				null);
		}

		private async Task<Stream> LoadInternal(
			string url,
			CancellationToken cancellationToken)
		{
			Log.Debug(LogCategory.Network, $"Start to download content by url \"{url}\"");

			Stream stream;
			try
			{
				stream = await _httpClientFactory.Create().GetStreamAsync(url).ConfigureAwait(false);

				// Some streams do not support read timeouts and throw InvalidOperationException
				// here; that is logged and the stream is still returned.
				try
				{
					stream.ReadTimeout = (int)_timeout.TotalMilliseconds;
				}
				catch (InvalidOperationException ex)
				{
					Log.Warn(LogCategory.Network, "Failed to set ReadTimeout", ex);
				}
			}
			catch (OperationCanceledException)
			{
				Log.Trace(LogCategory.Network, $"Loading content by url \"{url}\" was cancelled");
				return null;
			}
			catch (Exception ex)
			{
				Log.Warn(LogCategory.Network, $"Failed loading content by url \"{url}\"", ex);
				return null;
			}

			// The token never reaches the HTTP call, so cancellation is checked only after the
			// download, and null is returned in place of the stream.
			return cancellationToken.IsCancellationRequested ? null : stream;
		}
	}
}
