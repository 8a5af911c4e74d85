/*
 * Fetches images over HTTP through a caching handler and returns them as a raw stream, a decoded
 * image, a sprite frame sheet or a sized sprite scene node. Each richer form builds on the
 * previous one: the scene node awaits the frame sheet, which reads a texture from the LoadInternal
 * stream. LoadInQueue, LoadAsImage and LoadAsSpriteFrameSheet go through a TaskQueuer sized by the
 * configured parallel download amount, while Load calls LoadInternal directly. A download that is
 * cancelled or keeps failing comes back as null rather than as an exception.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Core.Cache;
using Core.Http;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Graphics;
using Evtero.Images;
using Evtero.Media;
using Evtero.Renderers;
using Evtero.Scene.V3;
using Evtero.Sprite;
using Evtero.Utils;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils;
using XLog;
using Core.Utils;

namespace SYDENOR.Common.Network
{
    using Image = Evtero.Images.Image;
	public class WebImageLoader : IWebImageLoader
	{
		private static readonly Logger Log = LogManager.Default.GetLogger($"{nameof(WebImageLoader)}");

		private readonly Game _game;
		private readonly CacheManager _cacheManager;
		private readonly HttpClientFactory _httpClientFactory;
		private readonly TaskQueuer _queuer;
		private readonly IUserAgentProvider _userAgentProvider;
		private readonly IImageStreamAnalyzer _streamAnalyzer;

		public WebImageLoader(
			Game game,
			CacheManager cacheManager,
			HttpClientFactory httpClientFactory,
			IUserAgentProvider userAgentProvider,
			IImageStreamAnalyzer streamAnalyzer,
			IWebLoaderSettings settings)
		{
			_game = game;
			_cacheManager = cacheManager;
			_httpClientFactory = httpClientFactory;
			// One queuer is shared by all the queued methods, so their downloads count against the
			// same ParallelDownloadsAmount limit.
			_queuer = new TaskQueuer(settings.ParallelDownloadsAmount);
			_userAgentProvider = userAgentProvider;
			_streamAnalyzer = streamAnalyzer;
		}

		/// <summary>
		/// Exposes the same cache manager that every download's CachingHandler is built over.
		/// </summary>
		public CacheManager Cache => _cacheManager;

		public Task<Stream> LoadInQueue(
			string url,
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			return _queuer.PerformInQueue(
				() => LoadInternal(url, cancellationToken, forceReload, httpTimeOut),
				cancellationToken,
				null);
		}

		public Task<Stream> Load(
			string url,
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			return LoadInternal(url, cancellationToken, forceReload, httpTimeOut);
		}

		public Task<Image> LoadAsImage(
			string url,
			ImageOption options = default(ImageOption),
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			return _queuer.PerformInQueue(
				async () =>
				{
					// The using block disposes the downloaded stream after decoding or after an
					// early null return.
					using (Stream stream = await LoadInternal(url, cancellationToken, forceReload, httpTimeOut).ConfigureAwait(false))
					{
						if (stream == null || cancellationToken.IsCancellationRequested)
						{
						    return null;
						}
						// Decoding uses the platform's image provider; if the platform supplies
						// none, the cast gives null and so does the result.
						var provider = _game.Platform.GetMediaProvider(typeof(IImageProvider)) as IImageProvider;
						return provider?.Decode(stream, options);
					}
				},
				cancellationToken,
				null);
		}

		public Task<SpriteFrameSheet> LoadAsSpriteFrameSheet(
			string url,
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			return _queuer.PerformInQueue(
				async () =>
				{
					using (Stream stream =
						await LoadInternal(url, cancellationToken, forceReload, httpTimeOut).ConfigureAwait(false))
					{
						if (stream == null || cancellationToken.IsCancellationRequested)
						{
						    return null;
						}
						Texture2D texture = TextureReader.ReadTexture(stream,
							_game.Platform.GetMediaProvider(typeof (IImageProvider)) as IImageProvider,
							_game.Platform);
						// A texture already read when cancellation is noticed is disposed before
						// returning null, so it is not left undisposed.
						if (texture == null || cancellationToken.IsCancellationRequested)
						{
						    texture.DisposeIfNotNull();
						    return null;
						}
						return SpriteFrameSheet.Create(texture);
					}
				},
				cancellationToken,
				null);
		}

		public Task<SpriteRendererNode> LoadAsSpriteSceneObject(
			string url,
			Size size,
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			// This runs on the thread pool rather than the queuer, but the download inside
			// LoadAsSpriteFrameSheet still waits for a queue slot.
			return Task.Run<SpriteRendererNode>(
				async () =>
				{
					SpriteFrameSheet sheet =
						await LoadAsSpriteFrameSheet(url, cancellationToken, forceReload, httpTimeOut).ConfigureAwait(false);
					if (sheet == null || cancellationToken.IsCancellationRequested)
					{
					    return null;
					}
					// The node points at the loaded sheet and stretches it over a rectangle of the
					// requested size. BoundingRect is set before Initialize is called.
					SpriteReferenceNode n = new SpriteReferenceNode(_game)
					{
						SpriteFrameSheetReference = sheet,
						NormalSpriteRenderer =
						{
							StretchMode = StretchMode.Stretch
						}
					};
					n.BoundingRect = new Rectangle(size);
					n.Initialize();
					return n;
				});
		}

		/// <summary>
		/// Makes at most two attempts. timesToRepeat starts at 1, and a failure drops it to 0, so
		/// the loop runs again after a one-second delay. A second failure drops it to -1 and ends
		/// the loop. An OperationCanceledException, which also covers an HttpClient timeout,
		/// returns null at once with no retry.
		/// </summary>
		private async Task<Stream> LoadInternal(
			string url,
			CancellationToken cancellationToken = default(CancellationToken),
			bool forceReload = false,
			TimeSpan httpTimeOut = default(TimeSpan))
		{
			int timesToRepeat = 1;
			bool isDownloadSuccessful = false;
			Stream stream;
			do
			{
				if (timesToRepeat == 0)
				{
					await Task.Delay(1000);
				}

				try
				{
					// Each attempt builds its own HttpClient over a CachingHandler on the shared
					// cache manager and passes forceReload to it.
					using (var httpClient = _httpClientFactory.Create(new CachingHandler(_cacheManager, forceReload)))
					{
						var userAgent = await _userAgentProvider.GetUserAgent();
						httpClient.DefaultRequestHeaders.Add("User-Agent", userAgent);

						// A default, zero TimeSpan means the caller set no timeout, so the client
						// keeps its own default.
						if (httpTimeOut != default(TimeSpan))
						{
							httpClient.Timeout = httpTimeOut;
						}

						stream = await httpClient.GetStreamAsync(new Uri(url)).ConfigureAwait(false);
					}
					Log.Debug(LogCategory.Network, $"Image \"{url}\" has been downloaded");
					isDownloadSuccessful = true;
				}
				catch (OperationCanceledException)
				{
					Log.Trace(LogCategory.Network, $"Loading web image by url \"{url}\" was cancelled");
					return null;
				}
				catch (Exception ex)
				{
					stream = null;
					timesToRepeat--;
					Log.Warn(LogCategory.Network, $"Failed loading web image by url \"{url}\"", ex);
				}
			} while (!isDownloadSuccessful && timesToRepeat >= 0);

			// The token is not passed to the HTTP call, so cancellation is only noticed here,
			// after the download has finished.
			if (cancellationToken.IsCancellationRequested)
			{
			    return null;
			}
			// Each result that was not cancelled is handed to the stream analyzer together with
			// its URL before being returned.
			_streamAnalyzer.AnalyzeStream(stream, url);
			return stream;
		}
	}
}
