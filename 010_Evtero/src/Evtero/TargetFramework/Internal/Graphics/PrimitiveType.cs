/*
 * Primitive kinds for draw calls: triangle list and strip, line list, strip and loop, points, and
 * triangle fan.
 */
namespace Evtero.Graphics
{
    public enum PrimitiveType
    {
        TriangleList, TriangleStrip, LineList, LineStrip, LineLoop, Points, TriangleFan,
    }
}
