/*
 * Fetches images over HTTP through a caching handler and turns the stream into a decoded image, a
 * sprite frame sheet or an initialized sprite scene object. Every download goes through
 * LoadInternal, which makes up to two attempts. The queued methods wrap that work in
 * PerformInQueue, where one shared three-slot semaphore keeps at most three queued jobs running at
 * once. A cancelled wait or job yields null instead of throwing.
 */
using System;
using System.Net.Http;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using XLog;
using Nito.AsyncEx;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using BRITEVEX.Shared.Logging;
using SYDENOR.Common.Resources.Cache;

namespace SYDENOR.Common.Network
{
	public class WebImageLoader
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("WebImage");

		/// <summary>
		/// Shared by every PerformInQueue call on this instance; Load skips it entirely.
		/// </summary>
		private readonly AsyncSemaphore _semaphoreSlim = new AsyncSemaphore(3);
		private readonly Game _game;
		private readonly CacheManager _cacheManager;
		private readonly HttpClientFactory _httpClientFactory;

		public WebImageLoader(Game game, CacheManager cacheManager, HttpClientFactory httpClientFactory)
		{
			_game = game;
			_cacheManager = cacheManager;
			_httpClientFactory = httpClientFactory;
		}

		public CacheManager Cache
		{
			get
			{
				return _cacheManager;
			}
		}

		public Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			// The slot is held only until the stream is returned, not while the caller reads it.
			return PerformInQueue(() => LoadInternal(url, cancellationToken, forceReload), cancellationToken);
		}

		public Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			return LoadInternal(url, cancellationToken, forceReload);
		}

		public Task<Image> LoadAsImage(string url, ImageOption options = default(ImageOption), CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			return PerformInQueue(async () =>
				{
					using (var stream = await LoadInternal(url, cancellationToken, forceReload).ConfigureAwait(false))
					{
						if (stream == null || cancellationToken.IsCancellationRequested)
						{
							return null;
						}

						return _game.Platform.ContentProviderFactory.GetImageProvider().Decode(stream, options);
					}
				}, cancellationToken);
		}

		public Task<SpriteFrameSheet> LoadAsSpriteFrameSheet(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			return PerformInQueue(async () =>
				{
					using (var stream = await LoadInternal(url, cancellationToken, forceReload).ConfigureAwait(false))
					{
						if (stream == null || cancellationToken.IsCancellationRequested)
						{
							return null;
						}

						var texture = TextureReader.ReadTexture(stream, _game.Platform.ContentProviderFactory, _game.Platform);
						// A second check skips building the sheet when cancellation arrived during
						// the texture read.
						if (texture == null || cancellationToken.IsCancellationRequested)
						{
							return null;
						}

						return SpriteFrameSheet.Create(texture);
					}
				}, cancellationToken);
		}

		public Task<SpriteSceneObject> LoadAsSpriteSceneObject(string url, Size size, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			// The frame sheet load takes its own queue slot, so this body holds none while it
			// builds the scene object.
			return Task.Run(async () =>
				{
					var spriteFrameSheet = await LoadAsSpriteFrameSheet(url, cancellationToken, forceReload).ConfigureAwait(false);

					if (spriteFrameSheet == null || cancellationToken.IsCancellationRequested)
					{
						return null;
					}

					var rtn = new SpriteSceneObject(_game);
					rtn.SpriteFrameSheet = spriteFrameSheet;
					rtn.NormalSprite.DimensionSource = DimensionSource.Original;
					rtn.Model.Size = size;

					((GameComponent)rtn).Initialize();

					return rtn;
				});
		}

		private async Task<Stream> LoadInternal(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false)
		{
			Log.Debug(LogCategory.Network, string.Format("Start to download image by url \"{0}\"", url));

			//not used cancellation.register here is to save performance, it's a high-frequency function
			int retries = 1;
			bool ifSuccessfulDownload = false;
			Stream steam = null;

			// Trace: retries starts at 1, so the first attempt runs at once. A failure drops it to
			// 0, and the repeat attempt waits one second. A second failure drops it to -1, ends
			// the loop and leaves a null stream.
			do
			{
				if (retries == 0)
				{
					await Task.Delay(1000);
				}

				try
				{
					// Each attempt builds a new client with a fresh CachingHandler. The token is
					// not passed to GetStreamAsync, so cancellation is seen only after the loop.
					steam = await _httpClientFactory.Create(new CachingHandler(_cacheManager, forceReload))
						.GetStreamAsync(url).ConfigureAwait(false);

					ifSuccessfulDownload = true;
				}
				catch (OperationCanceledException)
				{
					Log.Trace(LogCategory.Network, string.Format("Loading web image by url \"{0}\" was cancelled", url));
					return null;
				}
				catch (Exception ex)
				{
					steam = null;
					retries--;

					Log.Warn(LogCategory.Network, string.Format("Failed loading web image by url \"{0}\"", url), ex);
				}
			}
			while (!ifSuccessfulDownload && retries >= 0);

			// Even a successful download yields null if cancellation was requested meanwhile.
			if (cancellationToken.IsCancellationRequested)
			{
				return null;
			}
			return steam;
		}

		private async Task<T> PerformInQueue<T>(Func<Task<T>> func, CancellationToken cancellationToken = default(CancellationToken)) where T : class
		{
			try
			{
				// A cancelled wait returns before taking a slot, so no Release is owed.
				await _semaphoreSlim.WaitAsync(cancellationToken);
			}
			catch (OperationCanceledException)
			{
				return null;
			}

			try
			{
				try
				{
					return await func();
				}
				catch (OperationCanceledException)
				{
					return null;
				}
			}
			finally
			{
				// Reached only after a successful wait; frees the slot whether func returned or
				// threw.
				_semaphoreSlim.Release();
			}
		}
	}
}
