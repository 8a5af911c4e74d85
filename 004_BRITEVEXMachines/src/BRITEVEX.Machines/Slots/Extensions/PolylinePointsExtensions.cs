using Evtero.Graphics;

namespace BRITEVEX.Machines.Slots.Extensions
{
    public static class PolylinePointsExtensions
    {
        /// <summary>The drawable polyline through these points, of the given width.</summary>
        public static Polyline CreatePolyLine(this PolylineData points, float lineWidth, bool isClosed)
        {
            return new Polyline(points, lineWidth, isClosed);
        }
    }
}
