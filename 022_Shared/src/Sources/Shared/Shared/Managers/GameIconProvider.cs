/*
 * Downloads game icons, decodes them into textures on a background task, and caches them in memory
 * by game id. A key-value storage records the icon version each game was cached with, and a cache
 * hit requires that stored version to equal the model's GameIconVer. When the graphics device
 * becomes ready again, each cached texture is re-read from the stream kept beside it, and entries
 * that cannot be restored are removed. Dispose unsubscribes from the device event, cancels pending
 * downloads through an internal token, and clears the cache; Get after that returns null without
 * loading.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Ext;
using Evtero.Graphics;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Logging;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Utils;
using XLog;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Shared.Icons
{
	public class GameIconProvider: IGameIconProvider, IDisposable
	{
		private static readonly Logger Log = LogManager.Default.GetLogger("GameIconProvider");

		private readonly Game _game;
		private readonly WebImageLoader _webImageLoader;
		private readonly IKeyValueStorage _keyStorage;

		private bool _isDisposed;

		/// <summary>
		/// Filled by MarkGameAsNonStrict and read only by IsGameNonStrict; the provider's own
		/// loading logic never consults it.
		/// </summary>
		private readonly HashSet<int> _nonStrictGames = new HashSet<int>();

		/// <summary>
		/// Cancelled once in Dispose, which stops every download whose token was linked to it in
		/// Get.
		/// </summary>
		private readonly CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();
		/// <summary>
		/// Maps game id to its texture and source stream; keeping the stream lets the texture be
		/// re-read after the device context is recreated.
		/// </summary>
		private readonly ConcurrentDictionary<int, StoredImage> _imagesCache = new ConcurrentDictionary<int, StoredImage>();

		#region Constructor

		public GameIconProvider(Game game, WebImageLoader webImageLoader, IKeyValueStorage keyStorage)
		{
			_webImageLoader = webImageLoader;
			_keyStorage = keyStorage;

			_game = game;
			// Unsubscribed in Dispose, so the device no longer calls back into a disposed
			// provider.
			_game.Platform.GraphicsDevice.DeviceReady += OnGraphicsDeviceReady;
		}

		#endregion


		#region Device context handling

		private void OnGraphicsDeviceReady()
		{
			if (_isDisposed)
			{
				Log.Warn(LogCategory.Application | LogCategory.Dispose, "OnGraphicsDeviceReady fired after provider was disposed.");
				return;
			}

		    // ToArray takes a snapshot because Invalidate removes entries from the dictionary
		    // while the loop runs.
		    foreach (var kvp in _imagesCache.ToArray())
			{
				var image = kvp.Value;
				if (!image.TryRestore())
				{
					// Remove image which can't be restored from cache
					Invalidate(kvp.Key);
				}
			}
		}

		/// <summary>
		/// Removes the entry and disposes it, which disposes its stream and releases its texture
		/// reference; an unknown id does nothing and logs nothing. The stored version key stays,
		/// but the missing cache entry makes the next Get download again.
		/// </summary>
		public void Invalidate(int gameId)
		{
			StoredImage image;
			_imagesCache.TryRemove(gameId, out image);
			if (image != null)
			{
				image.Dispose();

                Log.Warn(LogCategory.UiEngine | LogCategory.Dispose, $"Game icon [{gameId}] cache invalidated");
			}
		}

		#endregion

		#region IIconProvider

		public void MarkGameAsNonStrict(GameModel gameModel)
		{
			_nonStrictGames.Add(gameModel.GameId);
		}

		public bool IsGameNonStrict(GameModel gameModel)
		{
			return _nonStrictGames.Contains(gameModel.GameId);
		}

		/// <summary>
		/// Consults only the in-memory cache and never starts a download; a false result means Get
		/// must be awaited.
		/// </summary>
		public virtual bool TryGet(GameModel gameModel, out SpriteFrameSheet icon)
		{
			return TryGetFromCache(gameModel, out icon);
		}

		/// <summary>
		/// Returns null when disposed, when the download yields no stream, or when decoding fails;
		/// each of the last two cases logs a warning. On success the version is recorded and the
		/// entry is stored under the game id.
		/// </summary>
		public virtual async Task<SpriteFrameSheet> Get(GameModel gameModel, CancellationToken token = default(CancellationToken))
		{
			if (_isDisposed)
			{
				Log.Warn(LogCategory.Application | LogCategory.Dispose, $"Trying to get icon {gameModel.GameIconUrl} after provider was disposed.");
				return null;
			}

			SpriteFrameSheet icon;
			if (TryGetFromCache(gameModel, out icon))
				return icon;

			// Link given token and internal one to interrupt operation if provider is disposed during download
			var linkedToken = CancellationTokenSource.CreateLinkedTokenSource(token, _cancellationTokenSource.Token).Token;

			var stream = await _webImageLoader.LoadInQueue(gameModel.GameIconUrl, linkedToken, false);
			if (stream != null)
			{
			    icon = await CreateFrame(stream);
				if (icon != null)
				{
					SetCachedVersion(gameModel);

				    // StoredImage adds its own reference to the texture and keeps the stream for
				    // later restoration.
				    _imagesCache[gameModel.GameId] = new StoredImage(_game, icon.Texture, gameModel.GameId, stream);

					return icon;
				}
			}

			Log.Warn(LogCategory.UiEngine | LogCategory.Network, $"Couldn't load icon {gameModel.GameIconUrl} from web.");
			return null;
		}

		#endregion


		/// <summary>
		/// Both conditions must hold: the stored version matches and an entry exists. Each hit
		/// wraps the shared cached texture in a new SpriteFrameSheet.
		/// </summary>
		private bool TryGetFromCache(GameModel game, out SpriteFrameSheet icon)
		{
			icon = null;

			StoredImage image;
		    if (IsCachedVersion(game) && _imagesCache.TryGetValue(game.GameId, out image))
			{
                icon = SpriteFrameSheet.Create(image.Texture);
			}

			return icon != null;
		}

		private void SetCachedVersion(GameModel gameModel)
		{
			// Keys are the game id as a string and values are the icon version as a string, read
			// back by IsCachedVersion.
			_keyStorage.Put(gameModel.GameId.ToString(), gameModel.GameIconVer.ToString());
		}

		/// <summary>
		/// For example, if game 5 stored "1.2" and its GameIconVer is 1.2, the comparison returns 0
		/// and this returns true. A missing key, an unparsable string or a different version
		/// returns false.
		/// </summary>
		private bool IsCachedVersion(GameModel gameModel)
		{
			var storedStrVersion = _keyStorage.Get(gameModel.GameId.ToString(), (string)null);
			Version storedVersion;
			if (storedStrVersion != null &&
                Version.TryParse(storedStrVersion, out storedVersion) &&
				VersionComparer.Compare(gameModel.GameIconVer, storedVersion) == 0)
			{
				return true;
			}

			return false;
		}

		private async Task<SpriteFrameSheet> CreateFrame(Stream stream)
		{
			// Decoding runs off the calling thread via TaskUtils.Run; a null image or texture
			// makes the method return null.
			var image = await Evtero.Ext.TaskUtils.Run(() => _game.Platform.ContentProviderFactory.GetImageProvider().Decode(stream));

			if (image != null)
			{
				var texture = TextureReader.ReadTexture(image, _game.Platform);
				if (texture != null)
				{
					return SpriteFrameSheet.Create(texture);
				}
			}

			return null;
		}

		/// <summary>
		/// The first call does all the cleanup; a later call only logs a warning and, with a
		/// debugger attached, breaks into it.
		/// </summary>
		public void Dispose()
		{
			if (!_isDisposed)
			{
				_isDisposed = true;

				_game.Platform.GraphicsDevice.DeviceReady -= OnGraphicsDeviceReady;

				_cancellationTokenSource.Cancel();

				foreach (var image in _imagesCache.Values)
				{
					image.Release();
				}
				_imagesCache.Clear();
				return;
			}

			Log.Warn(LogCategory.UiEngine | LogCategory.Dispose, "Doube dispose!!!");
			if (Debugger.IsAttached)
			{
				Debugger.Break();
			}
		}


		/// <summary>
		/// Pairs a cached texture with the stream it was decoded from. The constructor adds a
		/// texture reference, and Dispose releases that reference and disposes the stream.
		/// </summary>
		class StoredImage : IDisposable
		{
			private readonly Game _game;
			private readonly int _gameId;
			private readonly Stream _stream;
			public readonly Texture2D Texture;

			public StoredImage(Game game, Texture2D texture, int gameId, Stream stream)
			{
				_game = game;
				_gameId = gameId;
				_stream = stream;
				Texture = texture;

				Texture.AddReference();
			}

			public int GameId
			{
				get { return _gameId; }
			}

			/// <summary>
			/// Returns false if the texture has already been disposed. Otherwise it signals
			/// ContextReady and reloads the texture data from the kept stream into the same
			/// Texture2D object.
			/// </summary>
			public bool TryRestore()
			{
				if (!Texture.IsDisposed)
				{
					var reader = new TextureReader();
					Texture.ContextReady();
					reader.ReadObject(new ContentReader(_stream, new ResourceInfo("Text"), new ContentManager(_game)), Texture);
					return true;
				}

				return false;
			}

			public void Dispose()
			{
				_stream.Dispose();
				Texture.Release();
			}
		}
	}
}
