namespace Evtero.Graphics
{
    // The newer engine layout names a polyline's points PolylinePoints (see Evtero/Polyline/PolylineNames.cs) and reads them as an array.
    public partial class PolylineData
    {
        public PolylineDataItem[] Points
        {
            get { return _points.ToArray(); }
        }
    }
}
