using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Media;
using Evtero.Scene.V3;
using Evtero.Sprite;
using SYDENOR.Common.Network;
using XLog;

namespace SYDENOR.Common.UI.Controls.V3
{
    /// <summary>
    /// A node showing a picture from the web: setting Url downloads it through the web image loader (in the
    /// loader's queue or at once), decodes it with the platform's image provider and shows it in SpriteReferenceNode
    /// on the game thread; Loaded tells whether it worked. A new Url or CancelCurrentDownload drops the download
    /// under way. Stream shows a picture already at hand. The picture is let go when the node is deinitialized,
    /// unless SuppressEarlyClean, and when it is disposed.
    /// </summary>
    public class WebImageNode : RenderStatesNode
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebImageNode));

        private readonly IWebImageLoader _webImageLoader;
        private readonly bool _loadInQueue;
        private readonly SpriteReferenceNode _spriteReferenceNode;
        private CancellationTokenSource _cancellation;
        private TimeSpan _httpTimeout;
        private string _url;
        private Stream _stream;

        public event Action<bool> Loaded = delegate { };

        public WebImageNode(Game game, IWebImageLoader webImageLoader, bool loadInQueue = true) : base(game)
        {
            _webImageLoader = webImageLoader;
            _loadInQueue = loadInQueue;
            _spriteReferenceNode = new SpriteReferenceNode(game);
            AddChild(_spriteReferenceNode);
        }

        public SpriteReferenceNode SpriteReferenceNode
        {
            get { return _spriteReferenceNode; }
        }

        public SpriteFrameSheet SpriteFrameSheetReference
        {
            get { return _spriteReferenceNode.SpriteFrameSheetReference; }
        }

        public Texture2D Texture
        {
            get { return SpriteFrameSheetReference != null ? SpriteFrameSheetReference.Texture : null; }
        }

        /// <summary>Keeps the picture when the node is deinitialized (it is let go on Dispose only).</summary>
        public bool SuppressEarlyClean { get; set; }

        public string Url
        {
            get { return _url; }
            set
            {
                if (_url == value && SpriteFrameSheetReference != null)
                {
                    Game.MarshalAsync(() => Loaded(true));
                    return;
                }
                CancelCurrentDownload();
                _url = value;
                if (string.IsNullOrEmpty(value))
                {
                    _spriteReferenceNode.SpriteFrameSheetReference = null;
                    return;
                }
                StartDownload(value, NewCancellation());
            }
        }

        public Stream Stream
        {
            get { return _stream; }
            set
            {
                CancelCurrentDownload();
                ShowFromStream(value, NewCancellation());
            }
        }

        public void SetHttpTimeout(TimeSpan httpTimeout)
        {
            _httpTimeout = httpTimeout;
        }

        public void CancelCurrentDownload()
        {
            if (_cancellation != null)
                _cancellation.Cancel();
        }

        private CancellationTokenSource NewCancellation()
        {
            _cancellation = new CancellationTokenSource();
            return _cancellation;
        }

        /// <summary>Hands the download's stream (null when it failed) to the game thread as soon as it arrives.</summary>
        private void StartDownload(string url, CancellationTokenSource cancellation)
        {
            Task<Stream> download;
            try
            {
                download = _loadInQueue
                    ? _webImageLoader.LoadInQueue(url, cancellation.Token, false, _httpTimeout)
                    : _webImageLoader.Load(url, cancellation.Token, false, _httpTimeout);
            }
            catch (Exception e)
            {
                Log.Warn($"Image \"{url}\" could not be loaded", e);
                ShowFromStream(null, cancellation);
                return;
            }
            download.ContinueWith(task =>
            {
                if (task.IsCanceled)
                    return;
                if (task.IsFaulted)
                    Log.Warn($"Image \"{url}\" could not be loaded", task.Exception.GetBaseException());
                ShowFromStream(task.Status == TaskStatus.RanToCompletion ? task.Result : null, cancellation);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        /// <summary>On the game thread: decodes the stream and shows it, unless this load was cancelled meanwhile.</summary>
        private void ShowFromStream(Stream stream, CancellationTokenSource cancellation)
        {
            Game.MarshalAsync(() =>
            {
                if (cancellation.IsCancellationRequested || IsDisposed)
                {
                    if (stream != null && stream != _stream)
                        stream.Dispose();
                    return;
                }
                SpriteFrameSheet sheet = null;
                if (stream != null)
                {
                    try
                    {
                        var texture = TextureReader.ReadTexture(stream, Game.Platform.GetMediaProvider<IImageProvider>(), Game.Platform);
                        if (texture != null)
                            sheet = SpriteFrameSheet.Create(texture);
                    }
                    catch (Exception e)
                    {
                        Log.Warn($"Image \"{_url}\" could not be decoded", e);
                    }
                    if (_stream != null && _stream != stream)
                        _stream.Dispose();
                    _stream = stream;
                }
                _spriteReferenceNode.SpriteFrameSheetReference = sheet;
                Loaded(sheet != null);
            });
        }

        private void Clean()
        {
            CancelCurrentDownload();
            _spriteReferenceNode.SpriteFrameSheetReference = null;
            var stream = _stream;
            _stream = null;
            if (stream != null)
                stream.Dispose();
        }

        protected override void OnDeinitialize()
        {
            if (!SuppressEarlyClean)
                Clean();
            base.OnDeinitialize();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Clean();
            base.Dispose(disposing);
        }
    }
}
