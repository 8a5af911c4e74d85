namespace Evtero.Graphics
{
    public partial class Polyline
    {
        /// <summary>The polyline through the given points (the newer layout's form, taking the points themselves).</summary>
        public Polyline(PolylineDataItem[] points, float lineWidth, bool isClosed)
            : this(new PolylineData(points), lineWidth, isClosed)
        {
        }
    }
}
