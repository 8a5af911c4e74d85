/*
 * Prepares a RemoteResourceBundle whose ids are equatable and whose resources are downloadable
 * under that id type.
 */
namespace RemoteResources
{
    public interface IRemoteResourceBundleInitializer<TBundleId, TResource>
            where TBundleId : System.IEquatable<TBundleId>
            where TResource : IDownloadable<TBundleId>
    {
        void InitializeBundle(RemoteResourceBundle<TBundleId, TResource> bundle);
    }
}
