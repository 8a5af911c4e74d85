/*
 * Describes a bundle of downloadable items keyed by one id type, with its own read-only progress.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IDownloadableBundle<TBundleId>
    {
        TBundleId Id { get; set; }

        float Progress { get; }

        IEnumerable<IDownloadable<TBundleId>> Items { get; }
    }
}
