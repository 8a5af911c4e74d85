/*
 * PVRTC formats at 2 or 4 bits per pixel, each with or without alpha.
 */
namespace Evtero.Graphics
{
    public enum PvrPixelFormat
    {
        RgbPvrtc2,
        RgbaPvrtc2,
        RgbPvrtc4,
        RgbaPvrtc4,
    }
}
