/*
 * Gives read-only collections of polyline lines a Length property equal to their Count.
 */
using System.Collections.ObjectModel;
using Evtero.Graphics;

namespace Evtero.Polyline
{
    public static class PolylineSheetLinesExtensions
    {
        extension(ReadOnlyCollection<PolylineData> lines)
        {
            public int Length => lines.Count;
        }
    }
}
