/*
 * Pixel layouts for surfaces: 8-bit-per-channel RGB, RGBA and BGRA, 16-bit packed formats, PVRTC
 * compressed formats, and single-channel luminance or alpha.
 */
namespace Evtero.Graphics
{
    public enum SurfaceFormat
    {
        Rgb888,
        Rgba8888,
        Rgb565,
        Rgba4444,
        Rgba5551,
        Argb1555,
        RgbPvrtc2,
        RgbaPvrtc2,
        RgbPvrtc4,
        RgbaPvrtc4,
        Luminance,
        LuminanceAlpha,
        Alpha,
        Argb4444,
        Bgra8888
    }
}
