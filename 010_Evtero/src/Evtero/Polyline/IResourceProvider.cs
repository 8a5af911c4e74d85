/*
 * Contract for building a PolylineSheet from a stream's contents.
 */
using System.IO;

namespace Evtero.Polyline
{
    public interface IResourceProvider
    {
        PolylineSheet GetPolylineSheet(Stream stream);
    }
}
