/*
 * Mask texture coordinates and their scale, a position, an origin and a 2D matrix, passed to a
 * program as one struct.
 */
namespace Evtero.Graphics
{
    public struct MaskParameters
    {
        public Vector2D MaskTexCoord;
        public Vector2D MaskTexCoordScale;
        public Vector2D MaskPosition;
        public Vector2D MaskOrigin;
        public Matrix2D MaskMatrix;
    }
}
