/*
 * Plain data flags describing one resource's download state, plus its size.
 */
namespace RemoteResources
{
    public class RemoteResourceStatus
    {
        public bool IsDownloading;
        public bool IsInQueue;
        public bool IsDownloaded;
        public bool HasUpdate;
        public bool IsPending;
        public bool IsDelayed;
        public int Size;
    }
}
