/*
 * Extension that builds a Polyline from polyline data with the given line width and closed flag.
 */
using Evtero.Graphics;

namespace BRITEVEX.Machines.Slots.Extensions
{
    public static class PolylinePointsExtensions
    {
        public static Polyline CreatePolyLine(this PolylineData points, float lineWidth, bool isClosed)
        {
            return new Polyline(points, lineWidth, isClosed);
        }
    }
}
