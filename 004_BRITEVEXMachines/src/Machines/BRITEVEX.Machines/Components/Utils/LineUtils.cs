/*
 * Builds a two-point vertical line through the horizontal centre of a polyline's bounding box,
 * from its lowest to its highest Y.
 */
using System.Linq;
using Evtero;
using Evtero.Polyline;

namespace BRITEVEX.Machines.Slots.Components.Utils
{
    public static class LineUtils
    {
        /// <summary>
        /// Adding a middle line
        /// </summary>
        public static PolylinePoints AddMiddleLine(PolylinePoints source)
        {
            var sourcePoints = new PolylinePoint[source.Points.Length];

            float y1, x2, y2;

            for (var i = 0; i < source.Points.Length; i++)
            {
                sourcePoints[i] = source.Points[i];
            }
            
            // An empty point array makes Min throw. For example, points (0,10) and (100,50) give
            // the line (50,10) to (50,50).
            var minX = sourcePoints.Min(p => p.Point.X);
            y1 = sourcePoints.Min(p => p.Point.Y);
            x2 = sourcePoints.Max(p => p.Point.X);
            y2 = sourcePoints.Max(p => p.Point.Y);

            var x = (minX + x2) * 0.5f;

            // Both points take the first source point's colour.
            return new PolylinePoints(new[]
                                      {
                                          new PolylinePoint(new Vector2D(x, y1), sourcePoints[0].Color),
                                          new PolylinePoint(new Vector2D(x, y2), sourcePoints[0].Color)
                                      });
        }
    }
}
