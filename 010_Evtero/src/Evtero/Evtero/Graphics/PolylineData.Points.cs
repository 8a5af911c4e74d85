/*
 * Points builds a new array from the stored points on each access.
 */
namespace Evtero.Graphics
{
    public partial class PolylineData
    {
        public PolylineDataItem[] Points
        {
            get { return _points.ToArray(); }
        }
    }
}
