/*
 * Checks a downloadable resource; the one-argument overload is a default interface method that
 * passes thorough as false.
 */
namespace RemoteResources
{
    public interface IRemoteResourceVerifier
    {
        bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough);

        bool Verify<TBundleId>(IDownloadable<TBundleId> resource)
        {
            return Verify(resource, false);
        }
    }
}
