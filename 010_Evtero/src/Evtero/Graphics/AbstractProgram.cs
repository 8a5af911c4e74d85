/*
 * Base for shader programs that react when the graphics device becomes ready or is lost. The
 * handler delegates are created once, subscribed in the constructor, and the same instances are
 * removed again in Dispose.
 */
using System;

namespace Evtero.Graphics
{
    public abstract class AbstractProgram : GraphicsResource, IProgram
    {
        private readonly Action _onDeviceReady;
        private readonly Action _onDeviceLost;

        protected AbstractProgram(IGraphicsDevice device) : base(device)
        {
            _onDeviceReady = OnDeviceReady;
            _onDeviceLost = OnDeviceLost;
            // These handlers call abstract members, so a subclass must be able to handle device
            // events as soon as the base constructor returns.
            device.DeviceReady += _onDeviceReady;
            device.DeviceLost += _onDeviceLost;
        }

        public ProgramDescription Description { get; set; }

        protected abstract void OnDeviceReady();

        protected abstract void OnDeviceLost();

        /// <summary>
        /// Derives shader feature flags from a texture: none without a texture, otherwise
        /// Texturing, plus PremultAlpha and AlphaTexture as the texture requires. Example: a
        /// premultiplied texture in Alpha format gives Texturing | PremultAlpha | AlphaTexture.
        /// </summary>
        public static ProgramDefines GetTextureDefines(Texture texture)
        {
            if (texture == null)
                return ProgramDefines.None;

            ProgramDefines defines = ProgramDefines.Texturing;
            if (texture.PremultipliedAlpha)
                defines |= ProgramDefines.PremultAlpha;
            if (texture.Format == SurfaceFormat.Alpha)
                defines |= ProgramDefines.AlphaTexture;
            return defines;
        }

        protected override void Dispose(bool disposing)
        {
            // Only explicit disposal unsubscribes from the device; a call with disposing false
            // leaves the device untouched.
            if (disposing)
            {
                GraphicsDevice.DeviceReady -= _onDeviceReady;
                GraphicsDevice.DeviceLost -= _onDeviceLost;
            }
            base.Dispose(disposing);
        }
    }
}
