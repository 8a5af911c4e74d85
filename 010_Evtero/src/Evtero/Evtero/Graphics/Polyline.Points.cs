/*
 * Adds Polyline constructors that take point-and-colour pairs and convert them into PolylineData
 * items.
 */
namespace Evtero.Graphics
{
    public partial class Polyline
    {
        public Polyline(PolylineDataItem[] points, float lineWidth, bool isClosed)
            : this(new PolylineData(points), lineWidth, isClosed)
        {
        }

        /// <summary>
        /// Each point becomes one data item, in the same order, carrying its point and colour.
        /// </summary>
        public Polyline(float lineWidth, bool isClosed, params PolylinePoint[] points)
            : this(new PolylineData(System.Array.ConvertAll(points, p => new PolylineDataItem(p.Point, p.Color))), lineWidth, isClosed)
        {
        }

        public struct PolylinePoint
        {
            public Vector2D Point;
            public Color Color;

            public PolylinePoint(Vector2D point, Color color)
            {
                Point = point;
                Color = color;
            }

            /// <summary>
            /// A point without a colour is white.
            /// </summary>
            public PolylinePoint(Vector2D point)
                : this(point, Color.White)
            {
            }
        }
    }
}
