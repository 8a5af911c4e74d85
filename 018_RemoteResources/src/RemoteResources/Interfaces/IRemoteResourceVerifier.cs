namespace RemoteResources
{
    public interface IRemoteResourceVerifier
    {
        bool Verify<TBundleId>(IDownloadable<TBundleId> resource, bool thorough);

        // The quick check (the zip's headers) other versions' callers ask for before the thorough one.
        bool Verify<TBundleId>(IDownloadable<TBundleId> resource)
        {
            return Verify(resource, false);
        }
    }
}
