/*
 * Evaluates a cubic Bezier curve at parameter t from four control points using Bernstein weights,
 * so t = 0 returns p0 and t = 1 returns p3.
 */
namespace Evtero.Ext.BezierInterpolations
{
    public static class Cubic
    {
        public static Vector2D CalculateBezierPoint(float t, Vector2D p0, Vector2D p1, Vector2D p2, Vector2D p3)
        {
            var u = 1 - t;
            var a = u * u * u;
            var b = 3 * u * u * t;
            var c = 3 * u * t * t;
            var d = t * t * t;
            return new Vector2D(a * p0.X + b * p1.X + c * p2.X + d * p3.X, a * p0.Y + b * p1.Y + c * p2.Y + d * p3.Y);
        }
    }
}
