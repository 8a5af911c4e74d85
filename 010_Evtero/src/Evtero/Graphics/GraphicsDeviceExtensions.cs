namespace Evtero.Graphics
{
    public static class GraphicsDeviceExtensions
    {
        /// <summary>
        /// Clears the planes to the color, the depth to 1 and the stencil to 0.
        /// </summary>
        public static void Clear(this IGraphicsDevice device, ClearPlane plane, Color color)
        {
            device.Clear(plane, color, 1f, 0);
        }
    }
}
