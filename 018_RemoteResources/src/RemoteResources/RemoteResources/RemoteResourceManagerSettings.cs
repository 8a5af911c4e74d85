namespace RemoteResources
{
    /// <summary>The remote resource manager's switches, given to it (the later form of RemoteResourcesConfig's
    /// manager switch); they start from RemoteResourcesConfig's value.</summary>
    public class RemoteResourceManagerSettings
    {
        /// <summary>The next bundle to unlock is downloaded ahead (on Run and on level up).</summary>
        public bool AutoDownloadNextLockedOnLevelUp { get; set; } = RemoteResourcesConfig.AutoDownloadNextLockedOnLevelUp;
    }
}
