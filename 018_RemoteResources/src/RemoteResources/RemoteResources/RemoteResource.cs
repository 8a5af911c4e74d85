/*
 * Describes one downloadable file of a bundle, tracking Offset against Size.
 */
namespace RemoteResources
{
    public abstract class RemoteResource<TBundleId> : IDownloadable<TBundleId>
    {
        public virtual string Url { get; set; }

        public TBundleId BundleId { get; set; }

        public virtual string FileName { get; set; }

        public int Offset { get; set; }

        public int Size { get; set; }

        /// <summary>
        /// For example, Offset 250 and Size 1000 give 0.25; a zero Size gives 0 and never counts as
        /// downloaded.
        /// </summary>
        public float Progress => Size > 0 ? (float)Offset / Size : 0f;

        public bool IsDownloaded => Size > 0 && Offset >= Size;
    }
}
