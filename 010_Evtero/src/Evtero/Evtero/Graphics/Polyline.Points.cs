namespace Evtero.Graphics
{
    public partial class Polyline
    {
        /// <summary>The polyline through the given points (the newer layout's form, taking the points themselves).</summary>
        public Polyline(PolylineDataItem[] points, float lineWidth, bool isClosed)
            : this(new PolylineData(points), lineWidth, isClosed)
        {
        }

        /// <summary>The polyline through the given colored points.</summary>
        public Polyline(float lineWidth, bool isClosed, params PolylinePoint[] points)
            : this(new PolylineData(System.Array.ConvertAll(points, p => new PolylineDataItem(p.Point, p.Color))), lineWidth, isClosed)
        {
        }

        /// <summary>A point of a polyline and the color of the segment starting at it.</summary>
        public struct PolylinePoint
        {
            public Vector2D Point;
            public Color Color;

            public PolylinePoint(Vector2D point, Color color)
            {
                Point = point;
                Color = color;
            }

            /// <summary>A white point (the segment from it drawn white).</summary>
            public PolylinePoint(Vector2D point)
                : this(point, Color.White)
            {
            }
        }
    }
}
