/*
 * Tells ZipArchive<TStrategy>.TestArchive whether to compare entry CRCs.
 */
namespace Evtero.Zip
{
    public interface IZipStrategy
    {
        bool CheckCrc { get; }
    }
}
