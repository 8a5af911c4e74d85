/*
 * Checks both TextureRenderer types by drawing through DispatchProxy recorders that implement
 * IGraphicsAdapter and ISpriteBatchDrawer and keep the arguments of the last call. The asserts
 * read those arguments by position, so they depend on the drawer's parameter order.
 */
using System;
using System.Reflection;
using Evtero;
using Evtero.Graphics;
using Evtero.Internal.OpenGL;
using Xunit;

namespace Renvatra.Tests.Evtero.OldScene
{
    public class TextureRendererTests
    {
        /// <summary>
        /// Records each call's arguments and returns null for void or reference results and a
        /// default instance for value types, so device and texture creation succeed without a real
        /// adapter.
        /// </summary>
        public class Recorder : DispatchProxy
        {
            public object[] Last;

            protected override object Invoke(MethodInfo method, object[] args)
            {
                Last = args;
                return method.ReturnType == typeof(void) ? null : method.ReturnType.IsValueType ? Activator.CreateInstance(method.ReturnType) : null;
            }
        }

        [Fact]
        public void A_proportional_texture_draws_its_whole_region_scaled_by_the_tighter_side_and_never_up_when_down_only()
        {
            var device = new OpenGL20GraphicsDevice(DispatchProxy.Create<IGraphicsAdapter, Recorder>());
            var texture = device.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, 100, 50, true);
            var renderer = new TextureRenderer { Texture = texture, DimensionSource = DimensionSource.ProportionalSize };
            var drawer = DispatchProxy.Create<ISpriteBatchDrawer, Recorder>();

            // A 100×50 texture into a 50×40 size scales by 0.5 and 0.8; the tighter 0.5 is used on
            // both axes, and the whole 100×50 region is drawn.
            renderer.Draw(new Vector2D(10, 20), new Vector2D(), Matrix2D.Identity, Color.White, new Size(50, 40), drawer);
            var args = ((Recorder)(object)drawer).Last;
            Assert.Same(texture, args[0]);
            Assert.Equal(new Rectangle(0, 0, 100, 50), (Rectangle)args[2]);
            Assert.Equal(new Matrix2D(0.5f, 0, 0, 0.5f), (Matrix2D)args[4]);

            renderer.DimensionSourceScale = DimensionSourceScale.DownOnly;
            // At 400×400 the tighter scale would be 4 (400/100), an enlargement, so DownOnly
            // leaves the identity matrix.
            renderer.Draw(new Vector2D(10, 20), new Vector2D(), Matrix2D.Identity, Color.White, new Size(400, 400), drawer);
            Assert.Equal(Matrix2D.Identity, (Matrix2D)((Recorder)(object)drawer).Last[4]);
        }

        [Fact]
        public void A_centred_expanded_texture_is_drawn_in_the_middle_of_its_size()
        {
            var device = new OpenGL20GraphicsDevice(DispatchProxy.Create<IGraphicsAdapter, Recorder>());
            var texture = device.CreateTexture<Texture2D>(SurfaceFormat.Rgba8888, 100, 50, true);
            var renderer = new global::Evtero.Renderers.TextureRenderer
            {
                Texture = texture, Size = new Size(200, 200), StretchMode = global::Evtero.Renderers.StretchMode.Expand,
                HorizontalAlignment = HAlignment.Center, VerticalAlignment = VAlignment.Center
            };
            var drawer = DispatchProxy.Create<ISpriteBatchDrawer, Recorder>();

            renderer.Draw(new Vector2D(10, 20), new Vector2D(), Matrix2D.Identity, Color.White, drawer);
            Assert.Equal(new Vector2D(0, -25), (Vector2D)((Recorder)(object)drawer).Last[3]);
        }
    }
}
