/*
 * Groups the resources of one bundle and computes its progress as total offset over total size.
 */
using System.Collections.Generic;
using System.Linq;

namespace RemoteResources
{
    public class RemoteResourceBundle<TBundleId, TResource> : IDownloadableBundle<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        public TBundleId Id { get; set; }

        public List<TResource> Resources { get; set; } = new List<TResource>();

        public float Progress
        {
            get
            {
                // Sums as long to avoid int overflow; for example, sizes 100 and 300 with offsets
                // 100 and 50 give 150/400 = 0.375.
                long size = Resources.Sum(r => (long)r.Size);
                return size > 0 ? (float)Resources.Sum(r => (long)r.Offset) / size : 0f;
            }
        }

        public IEnumerable<IDownloadable<TBundleId>> Items => Resources.Cast<IDownloadable<TBundleId>>();
    }
}
