/*
 * Batches textured draws. The overloads place a texture by destination rectangle or by point,
 * optionally with a source rectangle, origin, transform and tint, or they draw through a
 * deformation grid or from vertex arrays the caller supplies. Every draw returns a bool, and
 * RenderSupport is exposed read-only.
 */
namespace Evtero.Graphics
{
    public interface ISpriteBatchDrawer
    {
        RenderSupport RenderSupport { get; }

        bool Draw(Texture2D texture, RectangleF destRect);
        bool Draw(Texture2D texture, RectangleF destRect, Color color);
        bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Color color);
        bool Draw(Texture2D texture, RectangleF destRect, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color);
        
        bool Draw(Texture2D texture, Vector2D dest);
        bool Draw(Texture2D texture, Vector2D dest, Color color);
        bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Color color);
        bool Draw(Texture2D texture, Vector2D dest, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color);

        /// <summary>
        /// grid is a two-dimensional array of Vector2D points, drawn together with the source
        /// rectangle and the color.
        /// </summary>
        bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Color color);
        bool Draw(Texture2D texture, Vector2D dest, Vector2D[,] grid, Rectangle srcRect, Vector2D origin, Matrix2D transform, Color color);
        bool Draw(Texture2D texture, Vector2D dest, VertexPosition2DColorTexture[] vertices, int verticesCount, Vector2D origin, Matrix2D transform, Color color);
        bool Draw(Texture2D texture, VertexPosition2DColorTexture[] vertices, int verticesCount);
        /// <summary>
        /// The generic overloads accept any vertex struct that implements IVertex, which reports
        /// its own layout through GetDescription.
        /// </summary>
        bool Draw<T>(Texture2D texture, T[] vertices, int verticesCount) where T : struct, IVertex;

        bool DrawRect(RectangleF rect, Color color, Vector2D origin, Matrix2D transform);

        /// <summary>
        /// Unlike the other draws, this one takes an explicit PrimitiveType and is named
        /// non-indexed.
        /// </summary>
        bool DrawNonIndexed<T>(PrimitiveType primitiveType, Texture2D texture, T[] vertices, int verticesCount) where T : struct, IVertex;
    }
}
