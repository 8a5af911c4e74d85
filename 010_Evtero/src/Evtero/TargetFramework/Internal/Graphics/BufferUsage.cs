/*
 * Buffer update hint: static draw or dynamic draw.
 */
namespace Evtero.Graphics
{
    public enum BufferUsage
    {
        StaticDraw,
        DynamicDraw
    }
}
