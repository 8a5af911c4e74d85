using System.Collections.ObjectModel;
using Evtero.Graphics;

namespace Evtero.Polyline
{
    /// <summary>
    /// The newer engine layout hands a sheet's lines out as an array and reads their number as Length
    /// (FortuneReelLineModel): the older sheet's read-only lines answer it by their count.
    /// </summary>
    public static class PolylineSheetLinesExtensions
    {
        extension(ReadOnlyCollection<PolylineData> lines)
        {
            public int Length => lines.Count;
        }
    }
}
