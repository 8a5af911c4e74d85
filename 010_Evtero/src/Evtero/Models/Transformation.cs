/*
 * Plain value carrying a world position, an origin and a 2D matrix, used as TransformModel's world
 * transform. The two-argument constructor leaves the origin at zero, and the three-argument one
 * sets all fields.
 */
namespace Evtero.Models
{
    public struct Transformation
    {
        public Vector2D Position;
        public Vector2D Origin;
        public Matrix2D Transform;

        public Transformation(Vector2D position, Matrix2D transform)
        {
            Position = position;
            Transform = transform;
            Origin = Vector2D.Zero;
        }

        public Transformation(Vector2D position, Vector2D origin, Matrix2D transform)
        {
            Position = position;
            Origin = origin;
            Transform = transform;
        }
    }
}
