/*
 * Checks draw-call batching of the sprite batch manager on an OpenGL ES 2 device. A stub adapter
 * always reports a normal status and a fixed 640 by 960 screen. Its NewFrame raises BeginFrame, so
 * the test can start a frame by hand. The device, the shared static index buffer, the render
 * support and the manager are built in that order, each from the one before, before anything is
 * drawn.
 */
using System;
using Evtero;
using Evtero.Graphics;
using Evtero.Internal.OpenGL;
using Xunit;

namespace Renvatra.Tests.Evtero
{
    public class RenderingTests
    {
        /// <summary>
        /// Only BeginFrame keeps its handlers, and the other events drop theirs. NewFrame calls
        /// BeginFrame with no null check, so it relies on the device having subscribed.
        /// </summary>
        private sealed class ReadyAdapter : IGraphicsAdapter
        {
            public event Action AdapterReady { add { } remove { } }
            public event Action AdapterLost { add { } remove { } }
            public event Action<DisplayMode> DisplayModeChange { add { } remove { } }
            public event Action BeginFrame;
            public event Action SwappingBuffers { add { } remove { } }
            public GraphicsAdapterStatus Status { get { return GraphicsAdapterStatus.Normal; } }
            public RenderingApi RenderingApi { get { return RenderingApi.OpenGLES2; } }
            public Size ScreenSize { get { return new Size(640, 960); } }
            public float ScreenRefreshRate { get { return 60; } }
            public DisplayMode CurrentDisplayMode { get { return new DisplayMode(640, 960, ScreenOrientation.PortraitUp, 8); } }
            public ScreenOrientation SupportedOrientation { get; set; }
            public void SwapBuffers() { }
            public void NewFrame() { BeginFrame(); }
        }

        [Fact]
        public void Sprites_with_the_same_states_go_in_one_draw_call_and_a_new_frame_resets_the_count()
        {
            var adapter = new ReadyAdapter();
            var device = new OpenGL20GraphicsDevice(adapter);
            StaticIndexBuffer.Initialize(device);
            var support = new RenderSupport(device);
            var manager = new SpriteBatchManager(support);
            // A 4 by 4 RGBA texture. The last argument is passed as true.
            var texture = device.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, 4, 4, true);

            manager.Begin();
            manager.Draw(texture, new RectangleF(0, 0, 10, 10));
            manager.Draw(texture, new RectangleF(20, 0, 10, 10), Color.Red);
            // The first two sprites share the same texture and states and are expected to go in
            // one call despite the red tint. Pushing AlphaBlend changes the states, so the third
            // sprite starts a second call, which makes 2.
            manager.PushStates(support.BlendStatesManager.AlphaBlend);
            manager.Draw(texture, new RectangleF(40, 0, 10, 10));
            manager.PopStates();
            manager.End();

            Assert.Equal(2, device.Info.DrawCallsCount);
            // Starting a frame is expected to reset the device's draw-call counter to 0.
            adapter.NewFrame();
            Assert.Equal(0, device.Info.DrawCallsCount);
        }
    }
}
