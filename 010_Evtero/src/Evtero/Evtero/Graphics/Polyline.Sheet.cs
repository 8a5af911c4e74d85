/*
 * Lets a polyline sheet be built from groups of coloured points, converting each group to one
 * PolylineData for the base sheet.
 */
using System.Linq;

namespace Evtero.Graphics
{
    public partial class Polyline
    {
        public class PolylinePoints
        {
            public readonly PolylinePoint[] Points;

            public PolylinePoints(params PolylinePoint[] points)
            {
                // A null array becomes empty, so Length and ToPolylineData still work.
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

            public PolylineData ToPolylineData()
            {
                return new PolylineData(Points.Select(p => new PolylineDataItem(p.Point, p.Color)).ToArray());
            }
        }

        public class PolylineSheet : Evtero.Graphics.PolylineSheet
        {
            /// <summary>
            /// A null group becomes an empty PolylineData, keeping one line per group; a null array
            /// gives no lines.
            /// </summary>
            public PolylineSheet(params PolylinePoints[] lines)
                : base((lines ?? new PolylinePoints[0]).Select(l => l == null ? new PolylineData() : l.ToPolylineData()))
            {
            }
        }
    }
}
