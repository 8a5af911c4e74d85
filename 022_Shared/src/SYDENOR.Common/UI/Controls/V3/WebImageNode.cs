/*
 * Render node that shows a picture fetched from a URL or supplied as a stream, by swapping the
 * frame sheet of its one child SpriteReferenceNode. Setting Url cancels the previous load and
 * starts a queued or direct download through IWebImageLoader. The result then goes to
 * ShowFromStream, which does all decoding and state changes inside Game.MarshalAsync and raises
 * Loaded. Each load gets its own CancellationTokenSource, so a stale result finds its source
 * cancelled and drops its stream. The node owns the last shown stream and disposes it when it is
 * replaced or cleaned.
 */
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Images;
using Evtero.Media;
using Evtero.Scene.V3;
using SYDENOR.Common.Network;
using XLog;

namespace SYDENOR.Common.UI.Controls.V3
{
    public class WebImageNode : RenderStatesNode
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(WebImageNode));

        private readonly IWebImageLoader _webImageLoader;
        private readonly bool _loadInQueue;
        private readonly bool _isRounded;
        private readonly SpriteReferenceNode _spriteReferenceNode;
        /// <summary>
        /// Source of the latest load. Every Url or Stream assignment replaces it.
        /// </summary>
        private CancellationTokenSource _cancellation;
        /// <summary>
        /// Stays TimeSpan.Zero until SetHttpTimeout is called, is passed to the loader as is, and
        /// affects only downloads started afterwards.
        /// </summary>
        private TimeSpan _httpTimeout;
        private string _url;
        /// <summary>
        /// Last stream handed over for display; the node disposes it when it is replaced or
        /// cleaned.
        /// </summary>
        private Stream _stream;

        /// <summary>
        /// Raised through Game.MarshalAsync, with true when a picture is shown and false when
        /// loading or decoding failed.
        /// </summary>
        public event Action<bool> Loaded = delegate { };

        public WebImageNode(Game game, IWebImageLoader webImageLoader, bool loadInQueue = true, bool isRounded = false) : base(game)
        {
            _webImageLoader = webImageLoader;
            _loadInQueue = loadInQueue;
            _isRounded = isRounded;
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

        public bool SuppressEarlyClean { get; set; }

        public string Url
        {
            get { return _url; }
            set
            {
                // Same URL with a picture already shown: nothing reloads, but Loaded(true) is
                // raised again so the caller still gets notified. The same URL with no picture yet
                // starts over.
                if (_url == value && SpriteFrameSheetReference != null)
                {
                    Game.MarshalAsync(() => Loaded(true));
                    return;
                }
                CancelCurrentDownload();
                _url = value;
                // Null or empty clears the picture without raising Loaded.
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
            // Changes only when the marshalled step runs, so reading it right after the setter can
            // still return the previous stream.
            get { return _stream; }
            set
            {
                // Cancelling first stops a late download from overwriting the picture from this
                // stream.
                CancelCurrentDownload();
                ShowFromStream(value, NewCancellation());
            }
        }

        public void SetHttpTimeout(TimeSpan httpTimeout)
        {
            _httpTimeout = httpTimeout;
        }

        /// <summary>
        /// Cancelling the latest source also discards a finished result that is still waiting to be
        /// marshalled.
        /// </summary>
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
                // A synchronous throw from the loader counts as a failed load, so the picture is
                // cleared and Loaded(false) follows.
                Log.Warn($"Image \"{url}\" could not be loaded", e);
                ShowFromStream(null, cancellation);
                return;
            }
            // ExecuteSynchronously runs this on the completing thread, and ShowFromStream marshals
            // the real work anyway.
            download.ContinueWith(task =>
            {
                // A cancelled download raises nothing, because a newer load now owns the node.
                if (task.IsCanceled)
                    return;
                if (task.IsFaulted)
                    Log.Warn($"Image \"{url}\" could not be loaded", task.Exception.GetBaseException());
                ShowFromStream(task.Status == TaskStatus.RanToCompletion ? task.Result : null, cancellation);
            }, TaskContinuationOptions.ExecuteSynchronously);
        }

        private void ShowFromStream(Stream stream, CancellationTokenSource cancellation)
        {
            Game.MarshalAsync(() =>
            {
                // A stale result, or one arriving after disposal, drops its stream unless it is
                // the stream already on display.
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
                        var provider = Game.Platform.GetMediaProvider<IImageProvider>();
                        var texture = _isRounded
                            ? ReadRoundedTexture(stream, provider)
                            : TextureReader.ReadTexture(stream, provider, Game.Platform);
                        if (texture != null)
                            sheet = SpriteFrameSheet.Create(texture);
                    }
                    catch (Exception e)
                    {
                        // Decode errors are only logged; the sheet stays null and Loaded reports
                        // false.
                        Log.Warn($"Image \"{_url}\" could not be decoded", e);
                    }
                    // The stream is kept even when decoding failed, and the previous one is
                    // disposed once replaced.
                    if (_stream != null && _stream != stream)
                        _stream.Dispose();
                    _stream = stream;
                }
                // A null stream arrives here with a null sheet: the picture is cleared, _stream
                // stays as it is, and Loaded(false) is raised.
                _spriteReferenceNode.SpriteFrameSheetReference = sheet;
                Loaded(sheet != null);
            });
        }

        private Texture2D ReadRoundedTexture(Stream stream, IImageProvider provider)
        {
            if (provider == null)
                return null;
            // Rewinds a seekable stream so decoding starts at its first byte.
            if (stream.CanSeek)
                stream.Position = 0;
            var image = provider.Decode(stream, default(ImageOption));
            if (image == null)
                return null;
            var rounded = CutToEllipse(image);
            // CutToEllipse returns the same image for unsupported formats, so the decoded image is
            // freed only when a new one was made.
            if (rounded != image)
                image.Dispose();
            return TextureReader.ReadTexture(rounded, Game.Platform);
        }

        private static global::Evtero.Images.Image CutToEllipse(global::Evtero.Images.Image image)
        {
            var format = image.GetFormat();
            // Only 4-byte RGBA/BGRA and 3-byte RGB pictures can be cut; any other format is shown
            // unrounded.
            if (format != SurfaceFormat.Rgba8888 && format != SurfaceFormat.Bgra8888 && format != SurfaceFormat.Rgb888)
            {
                Log.Warn($"A {format} picture can't be rounded: shown as it is");
                return image;
            }
            int width = image.GetWidth(), height = image.GetHeight();
            int sourceBpp = BitmapImage.BytesPerPixel(format);
            // Copies width*height*bpp bytes, so source rows are taken as tightly packed.
            var source = new byte[width * height * sourceBpp];
            System.Runtime.InteropServices.Marshal.Copy(image.GetData(), source, 0, source.Length);

            // Output always uses 4 bytes per pixel, and pixels outside the ellipse keep zero
            // bytes.
            var pixels = new byte[width * height * 4];
            float radiusX = width / 2f, radiusY = height / 2f;
            for (int y = 0; y < height; y++)
            {
                float dy = (y + 0.5f - radiusY) / radiusY;
                for (int x = 0; x < width; x++)
                {
                    float dx = (x + 0.5f - radiusX) / radiusX;
                    // Tests each pixel centre against the unit ellipse. In a 4x4 image, pixel
                    // (0,0) gives 0.75²+0.75² = 1.125 and is dropped, while pixel (1,0) gives
                    // 0.625 and is kept.
                    if (dx * dx + dy * dy > 1f)
                        continue;
                    int from = (y * width + x) * sourceBpp, to = (y * width + x) * 4;
                    pixels[to] = source[from];
                    pixels[to + 1] = source[from + 1];
                    pixels[to + 2] = source[from + 2];
                    pixels[to + 3] = sourceBpp == 4 ? source[from + 3] : (byte)255;
                }
            }
            // BGRA keeps its byte order, and output from RGBA or RGB sources is labelled RGBA.
            var roundedFormat = format == SurfaceFormat.Bgra8888 ? SurfaceFormat.Bgra8888 : SurfaceFormat.Rgba8888;
            return new BitmapImage(pixels, width, height, roundedFormat, image.PremultipliedAlpha);
        }

        private void Clean()
        {
            // Cancels first, so a pending result cannot bring the picture back after the clear.
            CancelCurrentDownload();
            _spriteReferenceNode.SpriteFrameSheetReference = null;
            // The field is cleared before disposing, so no later step can reach a disposed stream.
            var stream = _stream;
            _stream = null;
            if (stream != null)
                stream.Dispose();
        }

        protected override void OnDeinitialize()
        {
            // SuppressEarlyClean keeps the picture through deinitialization, while Dispose always
            // cleans.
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
