/*
 * Adds a Clear overload that passes 1f and 0 as the last two arguments of the device's Clear.
 */
namespace Evtero.Graphics
{
    public static class GraphicsDeviceExtensions
    {
        public static void Clear(this IGraphicsDevice device, ClearPlane plane, Color color)
        {
            device.Clear(plane, color, 1f, 0);
        }
    }
}
