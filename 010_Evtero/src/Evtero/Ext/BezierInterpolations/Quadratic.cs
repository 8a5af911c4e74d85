/*
 * Evaluates a quadratic Bezier curve at t from three control points. At t = 0.5 the weights are
 * 0.25, 0.5 and 0.25.
 */
namespace Evtero.Ext.BezierInterpolations
{
    public static class Quadratic
    {
        public static Vector2D CalculateBezierPoint(float t, Vector2D p0, Vector2D p1, Vector2D p2)
        {
            var u = 1 - t;
            var a = u * u;
            var b = 2 * u * t;
            var c = t * t;
            return new Vector2D(a * p0.X + b * p1.X + c * p2.X, a * p0.Y + b * p1.Y + c * p2.Y);
        }
    }
}
