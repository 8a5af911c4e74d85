namespace RemoteResources
{
    public interface IRemoteResourceVerifier
    {
        bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough);
    }
}
