/*
 * Describes one downloadable item: its URL, owning bundle id, file name, integer offset and size,
 * and read-only progress and downloaded flag.
 */
namespace RemoteResources
{
    public interface IDownloadable<TBundleId>
    {
        string Url { get; set; }

        TBundleId BundleId { get; set; }

        string FileName { get; set; }

        int Offset { get; set; }

        int Size { get; set; }

        float Progress { get; }

        bool IsDownloaded { get; }
    }
}
