/*
 * Static, mutable switches shared across the whole process, each with its default value.
 */
namespace RemoteResources
{
    public static class RemoteResourcesConfig
    {
        public static bool FailDownloadOnError = true;

        public static bool CancelDownloadsInLimitedMode = false;

        public static bool ThrowOnResourceVerifyError = true;

        public static bool ForceCancelDownloadWorkaround = true;

        public static bool AutoDownloadNextLockedOnLevelUp = true;
    }
}
