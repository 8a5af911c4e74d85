/*
 * Supplies the list of remote resources for a bundle id, where each resource is downloadable and
 * cloneable.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceProvider<in TBundleId, TResource>
            where TResource : IDownloadable<TBundleId>, ICanClone<TResource>
    {
        List<TResource> GetRemoteResources(TBundleId bundleId);
    }
}
