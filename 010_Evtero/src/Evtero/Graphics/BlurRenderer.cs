/*
 * Applies a separable blur in two render passes: first horizontally from InputTexture into an
 * intermediate target, then vertically into the output target. Set BlurTargetSize and
 * Premultiplied before calling Initialize, which creates both targets and the two Blur effects.
 * Render then runs the passes and restores the device's viewport and coordinate system.
 * Deinitialize releases the references to the targets.
 */
using System;
using Evtero.Graphics.RenderFilters;

namespace Evtero.Graphics
{
    public class BlurRenderer
    {
        private readonly RenderSupport _renderSupport;
        private readonly IGraphicsDevice _device;
        private readonly SpriteBatchManager _manager;
        private Blur _horizontal;
        private Blur _vertical;
        private RenderTarget2D _intermediate;
        private RenderTarget2D _output;

        public BlurRenderer(RenderSupport renderSupport, IGraphicsDevice device)
        {
            _renderSupport = renderSupport;
            _device = device;
            _manager = new SpriteBatchManager(renderSupport);
        }

        public float BlurWidth { get; set; }

        public float BlurHeight { get; set; }

        public Size BlurTargetSize { get; set; }

        public bool Premultiplied { get; set; }

        public Texture2D InputTexture { get; set; }

        public Texture2D OutputTexture
        {
            get { return _output; }
        }

        public bool IsInitialized
        {
            get { return _output != null; }
        }

        public void Initialize()
        {
            // Releasing first lets Initialize run again, for example after a size change, without
            // keeping the old targets referenced.
            Deinitialize();
            var size = BlurTargetSize;
            // With no device or an empty size nothing is created, so IsInitialized stays false and
            // Render returns false.
            if (_device == null || size.Width <= 0 || size.Height <= 0)
                return;
            _intermediate = _device.CreateRenderTarget<RenderTarget2D>(size.Width, size.Height, Premultiplied);
            // Each target takes a reference that Deinitialize later releases.
            _intermediate.AddReference();
            _output = _device.CreateRenderTarget<RenderTarget2D>(size.Width, size.Height, Premultiplied);
            _output.AddReference();
            _horizontal = new Blur(_renderSupport) { Mode = BlurMode.Horizontal };
            _vertical = new Blur(_renderSupport) { Mode = BlurMode.Vertical };
        }

        public void Deinitialize()
        {
            if (_intermediate != null)
                _intermediate.Release();
            if (_output != null)
                _output.Release();
            _intermediate = null;
            _output = null;
        }

        public bool Render()
        {
            var input = InputTexture;
            // Returns false without drawing when there is no input or when Initialize created no
            // targets.
            if (input == null || _output == null)
                return false;

            var oldViewPort = _device.ViewPort;
            var oldCoordinateSystem = _device.CoordinateSystem;
            // The finally block restores the viewport and coordinate system even if a pass throws,
            // and resets the render target to null.
            try
            {
                // Configure returns null for a non-positive reach, so that pass draws with a null
                // effect.
                Pass(input, _intermediate, Configure(_horizontal, BlurWidth));
                Pass(_intermediate, _output, Configure(_vertical, BlurHeight));
            }
            finally
            {
                _device.SetRenderTarget(null);
                _device.ViewPort = oldViewPort;
                _device.CoordinateSystem = oldCoordinateSystem;
            }
            return true;
        }

        /// <summary>
        /// Splits a fractional reach into an integer radius, capped at MaxBlurRadius, and a
        /// multiplier that scales it back. Example: reach 7.5 with a cap of 16 gives radius 8 and
        /// multiplier 0.9375; with a cap of 4 it gives radius 4 and multiplier 1.875.
        /// </summary>
        private static Blur Configure(Blur blur, float reach)
        {
            if (reach <= 0f)
                return null;
            int radius = Math.Min(blur.MaxBlurRadius, (int)Math.Ceiling(reach));
            blur.Radius = radius;
            // The zero check avoids dividing by zero when MaxBlurRadius is 0.
            blur.RadiusMultiplier = radius > 0 ? reach / radius : 0f;
            return blur;
        }

        private void Pass(Texture2D source, RenderTarget2D target, Effect effect)
        {
            int width = target.Width, height = target.Height;
            _device.SetRenderTarget(target);
            _device.ViewPort = new Rectangle(0, 0, width, height);
            // Example: a 256x128 target uses the coordinate rectangle (0, 128, 256, -128).
            _device.CoordinateSystem = new Rectangle(0, height, width, -height);
            // Clearing to transparent keeps earlier target content out of the result.
            _device.Clear(Color.Transparent);
            _manager.Begin();
            _manager.PushStates(effect);
            // The whole source is stretched over the whole target, so a target smaller than the
            // input scales it down.
            _manager.Draw(source, new RectangleF(0, 0, width, height), new Rectangle(0, 0, source.Width, source.Height), Color.White);
            _manager.PopStates();
            _manager.End();
        }
    }
}
