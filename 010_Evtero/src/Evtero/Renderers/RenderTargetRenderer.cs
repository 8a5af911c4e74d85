/*
 * Keeps one render target sized from Size, or from CoordinateSystem when Size is zero. Render
 * recreates the target when it is missing, disposed or resized, clears it to transparent and
 * passes it to TextureReady. Dispose releases it.
 */
using System;
using Evtero.Graphics;

namespace Evtero.Renderers
{
    public class RenderTargetRenderer : IDisposable
    {
        private RenderTarget2D _target;

        public event Action<Texture2D> TextureReady;

        public RenderTargetRendererMode Mode { get; set; }

        public Rectangle CoordinateSystem { get; set; }

        public Size Size { get; set; }

        public Texture2D TargetTexture
        {
            get { return _target; }
        }

        public bool Render(IGraphicsDevice device)
        {
            var size = Size.IsZero ? CoordinateSystem.Size : Size;
            // A null device or a non-positive size returns false and keeps any existing target.
            if (device == null || size.Width <= 0 || size.Height <= 0)
                return false;
            if (_target == null || _target.IsDisposed || _target.Width != size.Width || _target.Height != size.Height)
            {
                ReleaseTarget();
                _target = device.CreateRenderTarget<RenderTarget2D>(size.Width, size.Height, true);
                // Each target gets one reference here and one Release in ReleaseTarget.
                // ReleaseTarget also nulls the field, so no target is released twice.
                _target.AddReference();
            }
            device.SetRenderTarget(_target);
            device.Clear(Color.Transparent);
            device.SetRenderTarget(null);
            if (TextureReady != null)
                TextureReady(_target);
            return true;
        }

        private void ReleaseTarget()
        {
            if (_target != null)
                _target.Release();
            _target = null;
        }

        public void Dispose()
        {
            ReleaseTarget();
        }
    }
}
