using System.Linq;

namespace Evtero.Graphics
{
    public partial class Polyline
    {
        /// <summary>
        /// The points of one polyline (the newer layout's form): an array of points that is written in place
        /// (a point's Point can be taken by ref and changed).
        /// </summary>
        public class PolylinePoints
        {
            public readonly PolylinePoint[] Points;

            public PolylinePoints(params PolylinePoint[] points)
            {
                Points = points ?? new PolylinePoint[0];
            }

            public PolylinePoint this[int index]
            {
                get { return Points[index]; }
                set { Points[index] = value; }
            }

            public int Length
            {
                get { return Points.Length; }
            }

            /// <summary>These points as the engine's drawable polyline data (each point and its color).</summary>
            public PolylineData ToPolylineData()
            {
                return new PolylineData(Points.Select(p => new PolylineDataItem(p.Point, p.Color)).ToArray());
            }
        }

        /// <summary>A sheet of polylines made of the newer layout's points: the engine's sheet of their data.</summary>
        public class PolylineSheet : Evtero.Graphics.PolylineSheet
        {
            public PolylineSheet(params PolylinePoints[] lines)
                : base((lines ?? new PolylinePoints[0]).Select(l => l == null ? new PolylineData() : l.ToPolylineData()))
            {
            }
        }
    }
}
