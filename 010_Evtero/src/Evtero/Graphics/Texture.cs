/*
 * Base for device textures. It keeps the surface format and premultiplied-alpha flag and follows
 * the device's DeviceReady and DeviceLost events. The constructor registers handlers built by
 * WeakEventHandler.Make, which call the abstract ContextReady and ContextLost. Each handler is
 * also given a lambda that removes it from its event, and Dispose(true) removes both explicitly.
 * SurfaceSize computes a surface's byte size from format and dimensions.
 */
namespace Evtero.Graphics
{
    public abstract class Texture : GraphicsResource, IGraphicsContextual
    {
        #region Fields

        /// <summary>
        /// Kept in fields so Dispose can remove the same handler instances it added.
        /// </summary>
        private readonly WeakEventHandler<IGraphicsDevice, Texture> _gfxDeviceReadyHandler;
        private readonly WeakEventHandler<IGraphicsDevice, Texture> _gfxDeviceLostHandler;

        private readonly bool _premultipliedAlpha;
        private readonly SurfaceFormat _format;

        #endregion

        #region Initialization

        /// <summary>
        /// Called when the device raises DeviceReady and DeviceLost; subclasses decide what to do
        /// with GPU data.
        /// </summary>
        public abstract void ContextReady();
        public abstract void ContextLost();

        protected Texture(IGraphicsDevice device, SurfaceFormat format, bool premultipliedAlpha) :
            base(device)
        {
            _premultipliedAlpha = premultipliedAlpha;
            _format = format;
            
            _gfxDeviceReadyHandler = WeakEventHandler.Make<IGraphicsDevice, Texture>(
                        device,
                        this,
                        c => c.ContextReady(),
                        (s, e) => s.DeviceReady -= e);

            _gfxDeviceLostHandler = WeakEventHandler.Make<IGraphicsDevice, Texture>(
                        device,
                        this,
                        c => c.ContextLost(),
                        (s, e) => s.DeviceLost -= e);

            device.DeviceReady += _gfxDeviceReadyHandler;
            device.DeviceLost += _gfxDeviceLostHandler;
        }

        protected override void Dispose(bool disposing)
        {
            // Handlers are removed only on explicit disposal, not when finalizing.
            if (disposing)
            {
                GraphicsDevice.DeviceReady -= _gfxDeviceReadyHandler;
                GraphicsDevice.DeviceLost -= _gfxDeviceLostHandler;
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Properties

        public bool PremultipliedAlpha { get { return _premultipliedAlpha; } }

        public SurfaceFormat Format { get { return _format; } }

        #endregion

        #region Public methods

        /// <summary>
        /// Bytes for one surface of the given format. Example: 256x256 is 65536 pixels, giving
        /// 32768 bytes for PVRTC4 and 16384 for PVRTC2. Formats not listed return 0. The arithmetic
        /// is uint, so oversized dimensions wrap in an unchecked context.
        /// </summary>
        public static uint SurfaceSize(SurfaceFormat format, uint width, uint height)
        {
            var surfaceSize = 0U;
            var pixelCount = width * height;
            switch (format)
            {
                case SurfaceFormat.RgbPvrtc4:
                case SurfaceFormat.RgbaPvrtc4:
                    // Shift right by 1 halves the pixel count: half a byte per pixel.
                    surfaceSize = pixelCount >> 1;
                    break;
                case SurfaceFormat.RgbPvrtc2:
                case SurfaceFormat.RgbaPvrtc2:
                    // Shift right by 2 gives a quarter byte per pixel.
                    surfaceSize = pixelCount >> 2;
                    break;
                case SurfaceFormat.Rgb888:
                    surfaceSize = pixelCount * 3;
                    break;
                case SurfaceFormat.Rgba8888:
                case SurfaceFormat.Bgra8888:
                    surfaceSize = pixelCount * 4;
                    break;
                case SurfaceFormat.LuminanceAlpha:
                    surfaceSize = pixelCount * 2;
                    break;
                case SurfaceFormat.Rgb565:
                case SurfaceFormat.Rgba4444:
                case SurfaceFormat.Rgba5551:
                case SurfaceFormat.Argb1555:
                case SurfaceFormat.Argb4444:
                    surfaceSize = pixelCount * 2;
                    break;
                case SurfaceFormat.Luminance:
                case SurfaceFormat.Alpha:
                    surfaceSize = pixelCount;
                    break;
            }

            return surfaceSize;
        }

        #endregion
    }
}
