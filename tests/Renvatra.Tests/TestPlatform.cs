/*
 * This is a platform for the Evtero engine with no real device: every device, thread, file and
 * input member returns null. Only the window is real. FrameWindow runs nothing by itself; each
 * call to Frame() raises UpdateFrame and then RenderFrame once, so a test decides exactly when the
 * engine advances.
 */
using System;
using Evtero;
using Evtero.Graphics;
using Evtero.Input;
using Evtero.Threading;

namespace Renvatra.Tests
{
    // An Evtero platform with no device: its window runs one frame (update, then render) each time a test calls Frame().
    internal sealed class TestPlatform : IPlatform
    {
        public readonly FrameWindow FrameWindow = new FrameWindow();
        public IWindow Window { get { return FrameWindow; } }
        public IGraphicsDevice GraphicsDevice { get { return null; } }
        public IGraphicsAdapter DefaultGraphicsAdapter { get { return null; } }
        public IThreadEnvironment GameThreadEnvironment { get { return null; } }
        public IThreadEnvironment LoadingThreadEnvironment { get { return null; } }
        public global::Evtero.Storage.IFileSystem FileSystem => null;
        public TouchPanel TouchPanel { get { return null; } }
        public IInputManager InputManager { get { return null; } }
        public bool IsDisposed { get { return false; } }
        public void Dispose() { }
    }

    internal sealed class FrameWindow : IWindow
    {
        /// <summary>
        /// Both events start with an empty handler, so Frame() can raise them before anything has
        /// subscribed.
        /// </summary>
        public event Action UpdateFrame = () => { };
        public event Action RenderFrame = () => { };
        public uint RefreshRateDivider { get { return 1; } }
        public bool KeepScreenOn { set { } }
        public bool Fullscreen { set { } }
        /// <summary>
        /// Run does nothing, so frames happen only when a test calls Frame().
        /// </summary>
        public void Run() { }
        public void Pause() { }
        public void Resume() { }
        public void Dispose() { }

        public void Frame()
        {
            UpdateFrame();
            RenderFrame();
        }
    }
}
