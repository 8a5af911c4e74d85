namespace RemoteResources
{
    /// <summary>Switches of the download rules, set once at start by the app.</summary>
    public static class RemoteResourcesConfig
    {
        /// <summary>A failed download leaves the queue and raises DownloadFailed instead of being retried after a pause.</summary>
        public static bool FailDownloadOnError = false;

        /// <summary>A bundle that may not download in the current mode is cancelled instead of delayed.</summary>
        public static bool CancelDownloadsInLimitedMode = false;

        /// <summary>A downloaded file that fails verification fails the download instead of being downloaded again.</summary>
        public static bool ThrowOnResourceVerifyError = true;

        /// <summary>Cancellation ends a chunk download at once, without waiting for the HTTP call to notice it.</summary>
        public static bool ForceCancelDownloadWorkaround = true;

        /// <summary>The next bundle to unlock is downloaded ahead (on Run and on level up).</summary>
        public static bool AutoDownloadNextLockedOnLevelUp = true;
    }
}
