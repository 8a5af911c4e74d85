/*
 * Persists resources per bundle: Get and Set handle a bundle's whole list, while Update and Delete
 * act on a single resource.
 */
using System.Collections.Generic;

namespace RemoteResources
{
    public interface IRemoteResourceSettings<in TBundleId, TResource>
        where TResource : IDownloadable<TBundleId>, ICanClone<TResource>
    {
        List<TResource> Get(TBundleId bundleId);

        void Set(TBundleId bundleId, List<TResource> resources);

        void Update(TResource resource);

        void Delete(TResource resource);
    }
}
