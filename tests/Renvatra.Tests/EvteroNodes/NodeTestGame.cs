/*
 * Runs a Game on an OpenGL ES 2.0 device whose adapter always reports ready, and has the test call
 * Frame to raise one update and one render. Test pictures are files that hold their size as the
 * text W H, which SizeTextImageProvider decodes into blank RGBA pixels. HandWebImageLoader holds
 * each requested download open until the test completes it. The window, device and picture members
 * do real work, and every other platform member returns null or does nothing.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Content;
using Evtero.Graphics;
using Evtero.Images;
using Evtero.Input;
using Evtero.Internal.OpenGL;
using Evtero.Sprite;
using Evtero.Threading;
using SYDENOR.Common.Network;

namespace Renvatra.Tests.EvteroNodes
{
    /// <summary>A game on the GL stand-in whose frames the test drives.</summary>
    internal sealed class NodeTestGame : IPlatform, IWindow
    {
        /// <summary>
        /// Reports a ready adapter with a fixed 640 by 960 portrait screen at 60 Hz, and never
        /// raises events, because its event accessors store nothing.
        /// </summary>
        private sealed class ReadyAdapter : IGraphicsAdapter
        {
            public event Action AdapterReady { add { } remove { } }
            public event Action AdapterLost { add { } remove { } }
            public event Action<DisplayMode> DisplayModeChange { add { } remove { } }
            public event Action BeginFrame { add { } remove { } }
            public event Action SwappingBuffers { add { } remove { } }
            public GraphicsAdapterStatus Status { get { return GraphicsAdapterStatus.Normal; } }
            public RenderingApi RenderingApi { get { return RenderingApi.OpenGLES2; } }
            public Size ScreenSize { get { return new Size(640, 960); } }
            public float ScreenRefreshRate { get { return 60; } }
            public DisplayMode CurrentDisplayMode { get { return new DisplayMode(640, 960, ScreenOrientation.PortraitUp, 8); } }
            public ScreenOrientation SupportedOrientation { get; set; }
            public void SwapBuffers() { }
        }

        private readonly OpenGL20GraphicsDevice _device = new OpenGL20GraphicsDevice(new ReadyAdapter());

        public NodeTestGame()
        {
            StaticIndexBuffer.Initialize(_device); // as the platform does once its adapter is ready
            // The Game gets this object as its platform and window, and Run is called before any
            // test adds components.
            Game = new Game(this);
            Game.Run();
        }

        public Game Game { get; private set; }

        /// <summary>
        /// Update comes before render, so drawing sees the state of the same frame.
        /// </summary>
        public void Frame()
        {
            UpdateFrame();
            RenderFrame();
        }

        public IWindow Window { get { return this; } }
        public IGraphicsDevice GraphicsDevice { get { return _device; } }
        /// <summary>
        /// These members return null or do nothing, so only the window and the device are backed.
        /// </summary>
        public IGraphicsAdapter DefaultGraphicsAdapter { get { return null; } }
        public IThreadEnvironment GameThreadEnvironment { get { return null; } }
        public IThreadEnvironment LoadingThreadEnvironment { get { return null; } }
        public TouchPanel TouchPanel { get { return null; } }
        public global::Evtero.Storage.IFileSystem FileSystem => null;
        public IInputManager InputManager { get { return null; } }
        public bool IsDisposed { get { return false; } }
        public void Dispose() { }

        /// <summary>
        /// Each event starts with an empty delegate, so Frame can raise it before anything
        /// subscribes.
        /// </summary>
        public event Action UpdateFrame = delegate { };
        public event Action RenderFrame = delegate { };
        public uint RefreshRateDivider { get { return 1; } }
        public bool KeepScreenOn { set { } }
        public bool Fullscreen { set { } }
        public void Run() { }
        public void Pause() { }
        public void Resume() { }
    }

    /// <summary>A test picture format: "W H" as text decodes to a W x H RGBA picture.</summary>
    internal sealed class SizeTextImageProvider : IImageProvider
    {
        /// <summary>
        /// Holds blank RGBA pixels in a pinned array, 4 bytes per pixel, so 30 by 10 takes 1200
        /// bytes.
        /// </summary>
        private sealed class RawImage : Image
        {
            private readonly int _width, _height;
            private GCHandle _pixels;

            public RawImage(int width, int height)
            {
                _width = width;
                _height = height;
                // The array is pinned so its address from GetData stays valid until Dispose frees
                // the handle.
                _pixels = GCHandle.Alloc(new byte[width * height * 4], GCHandleType.Pinned);
            }

            public override SurfaceFormat GetFormat() { return SurfaceFormat.Rgba8888; }
            public override int GetWidth() { return _width; }
            public override int GetHeight() { return _height; }
            public override IntPtr GetData() { return _pixels.AddrOfPinnedObject(); }

            protected override void Dispose(bool disposing)
            {
                _pixels.Free();
            }
        }

        /// <summary>
        /// Writes the size as text, so Encode(30, 10) makes a stream that decodes to 30 by 10.
        /// </summary>
        public static Stream Encode(int width, int height)
        {
            return new MemoryStream(System.Text.Encoding.ASCII.GetBytes(width + " " + height));
        }

        public Image Decode(Stream stream, ImageOption option)
        {
            // Reads the whole stream as text and splits it on spaces. Exactly two parts give a
            // picture, and any other count gives null.
            var parts = new StreamReader(stream).ReadToEnd().Split(' ');
            // Two parts that are not whole numbers make int.Parse throw instead of returning null.
            return parts.Length == 2 ? new RawImage(int.Parse(parts[0]), int.Parse(parts[1])) : null;
        }

        public Image Decode(Stream stream)
        {
            // Ignores the options and decodes with their default value.
            return Decode(stream, default(ImageOption));
        }
    }

    /// <summary>A web image loader whose downloads the test completes by hand, in any order.</summary>
    internal sealed class HandWebImageLoader : IWebImageLoader
    {
        /// <summary>
        /// The open download for each URL. A second request for the same URL replaces the entry, so
        /// the earlier task can no longer be completed through it.
        /// </summary>
        public readonly Dictionary<string, TaskCompletionSource<Stream>> Downloads = new Dictionary<string, TaskCompletionSource<Stream>>();
        /// <summary>
        /// URLs in the order LoadInQueue was called. Load alone does not record them.
        /// </summary>
        public readonly List<string> Queued = new List<string>();

        public Task<Stream> LoadInQueue(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan))
        {
            Queued.Add(url);
            return Load(url, cancellationToken, forceReload, httpTimeOut);
        }

        /// <summary>
        /// The returned task stays pending until the test completes the matching entry in
        /// Downloads. The token, reload flag and timeout are ignored.
        /// </summary>
        public Task<Stream> Load(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan))
        {
            var download = new TaskCompletionSource<Stream>();
            Downloads[url] = download;
            return download.Task;
        }

        /// <summary>
        /// Only stream downloads are backed, and asking for a decoded picture or a sprite sheet
        /// throws.
        /// </summary>
        public Task<Image> LoadAsImage(string url, ImageOption options = default(ImageOption), CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan))
        {
            throw new NotSupportedException();
        }

        public Task<SpriteFrameSheet> LoadAsSpriteFrameSheet(string url, CancellationToken cancellationToken = default(CancellationToken), bool forceReload = false, TimeSpan httpTimeOut = default(TimeSpan))
        {
            throw new NotSupportedException();
        }
    }
}
