/*
 * Checks whether a given bundle has an update and applies it, with both calls taking the bundle
 * itself.
 */
namespace RemoteResources
{
    public interface IRemoteResourceBundleUpdater<TBundleId, TResource>
        where TBundleId : System.IEquatable<TBundleId>
        where TResource : IDownloadable<TBundleId>
    {
        bool HasUpdate(RemoteResourceBundle<TBundleId, TResource> bundle);

        void Update(RemoteResourceBundle<TBundleId, TResource> bundle);
    }
}
