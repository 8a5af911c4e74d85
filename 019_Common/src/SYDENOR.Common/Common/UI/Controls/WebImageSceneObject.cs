/*
 * A sprite whose texture is loaded from a URL through WebImageLoader, or from a stream given
 * directly. Each load gets its own CancellationTokenSource. The stream is decoded off the game
 * thread, then the frame is assigned and Loaded is raised on the game thread, but only if that
 * load was not cancelled. The last stream is kept so the frame can be rebuilt on DeviceReady, and
 * it is disposed in Deinitialize.
 */
using System;
using System.IO;
using SYDENOR.Common.Network;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Scene;
using XLog;

namespace SYDENOR.Common.UI.Controls
{
	public class WebImageSceneObject : SpriteSceneObject
	{
		private readonly WebImageLoader _webImageLoader;
		private readonly bool _loadInQueue;

		private CancellationTokenSource _cancellationToken;
		private string _url;

		public event Action<bool> Loaded = delegate { };

		private Stream _stream;

		public WebImageSceneObject(
			Game game,
			WebImageLoader webImageLoader,
			bool loadInQueue = true
		) : base(game, null)
		{
			_webImageLoader = webImageLoader;
			_loadInQueue = loadInQueue;

			BlendState = game.RenderSupport.BlendStatesManager.AlphaBlend;

			game.Platform.GraphicsDevice.DeviceReady +=
				WeakEventHandler.Make<IGraphicsDevice, WebImageSceneObject>(game.Platform.GraphicsDevice, this, 
					c => c.OnGraphicsDeviceReady(), 
					(s, e) => s.DeviceReady -= e);
		}

		private void OnGraphicsDeviceReady()
		{
			if (_stream != null)
			{
				SpriteFrameSheet = CreateFrame(_stream);
			}
		}

		public string Url
		{
			get { return _url; }
			set
			{
				// A new URL, or the same URL with no frame yet, clears the frame, cancels any
				// running download and starts a new one unless the URL is null. The same URL with
				// a frame already present only raises Loaded(true) on the game thread.
				if (_url != value || SpriteFrameSheet == null)
				{
					SpriteFrameSheet = null;
					_url = value;
					CancelCurrentDownload();

					if (_url != null)
						StartDownload();
				}
				else
				{
					// same url
					ContextMarshaller.MarshalAsync(Game.Platform.GameThreadEnvironment, () =>
					{
						Loaded(true);
					});
				}
			}
		}

		private void CancelCurrentDownload()
		{
			if (_cancellationToken != null)
			{
				_cancellationToken.Cancel();
			}
		}

		private async void StartDownload()
		{
			// The local reference lets this download's result be dropped if a later Url or Stream
			// set cancelled it, even after _cancellationToken has been replaced.
			var cancellation = new CancellationTokenSource();
			_cancellationToken = cancellation;
			// ConfigureAwait(false) lets the continuation and the texture decoding run off the
			// game thread; LoadFromStream marshals the result back.
			Stream stream = await (_loadInQueue ? _webImageLoader.LoadInQueue(Url, cancellation.Token, forceReload: false) :
				_webImageLoader.Load(Url, cancellation.Token, forceReload: false)).ConfigureAwait(false);
			LoadFromStream(stream, cancellation);
		}

		public Stream Stream
		{
			get { return _stream; }
			set
			{
				CancelCurrentDownload();
				_cancellationToken = new CancellationTokenSource();
				LoadFromStream(value);
			}
		}

		private void LoadFromStream(Stream stream)
		{
			LoadFromStream(stream, _cancellationToken);
		}

		private void LoadFromStream(Stream stream, CancellationTokenSource cancellation)
		{
			if (cancellation.IsCancellationRequested)
				return;

			SpriteFrameSheet frame = null;
			if (stream != null)
			{
				frame = CreateFrame(stream);
				_stream = stream;
			}

			ContextMarshaller.MarshalAsync(Game.Platform.GameThreadEnvironment, () =>
			{
				// Checked again because a cancel can arrive between decoding and this callback.
				if (!cancellation.IsCancellationRequested)
				{
					SpriteFrameSheet = frame;
					Loaded(frame != null);
				}
			});
		}

		private SpriteFrameSheet CreateFrame(Stream stream)
		{
			var texture = TextureReader.ReadTexture(stream, Game.Platform.ContentProviderFactory, Game.Platform);
			if (texture != null)
				return SpriteFrameSheet.Create(texture);

			return null;
		}

		public override void Initialize()
		{
			if (Model.Size.IsZero && SceneParent != null)
				Model.Size = SceneParent.Model.Size; // set some natural size
			NormalSprite.DimensionSource = DimensionSource.Frame;
			base.Initialize();
		}

		public override void Deinitialize()
		{
			CancelCurrentDownload();
			SpriteFrameSheet = null;
			var stream = _stream;
			if (stream != null)
			{
				_stream = null;
				stream.Dispose();
			}
			
			base.Deinitialize();
		}
	}
}
