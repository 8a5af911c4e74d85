using System.IO;

namespace Evtero.Polyline
{
    /// <summary>A media provider that reads polyline sheets (reel and win-line outlines) from their files.</summary>
    public interface IResourceProvider
    {
        PolylineSheet GetPolylineSheet(Stream stream);
    }
}
