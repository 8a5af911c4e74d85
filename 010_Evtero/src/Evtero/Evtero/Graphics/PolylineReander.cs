/*
 * Draws a Polyline's vertex array with one texture through an ISpriteBatchDrawer. The angle
 * overload converts degrees to radians and folds rotation and scale into a matrix, then calls the
 * matrix overload, which passes the vertices and their count to the sprite batch.
 */
namespace Evtero.Graphics
{
    public class PolylineRender
    {
        public Texture2D Texture;
        public Polyline Polyline;

        public bool Draw(Vector2D position, Vector2D origin, float angle, Vector2D scale, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            Matrix2D matrix;
            Matrix2D.CreateRotation(MathHelper.ToRadians(angle), out matrix);
            Matrix2D.Scale(ref matrix, ref scale);

            return Draw(position, origin, matrix, color, size, spriteBatch);
        }
        public bool Draw(Vector2D position, Vector2D origin, Matrix2D transform, Color color, Size size, ISpriteBatchDrawer spriteBatch)
        {
            return spriteBatch.Draw(
                    Texture,
                    position,
                    Polyline.Vertices,
                    Polyline.Vertices.Length,
                    origin,
                    transform,
                    color);
        }
    }
}
