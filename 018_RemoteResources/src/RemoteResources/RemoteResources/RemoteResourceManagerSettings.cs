/*
 * Holds manager options and takes the default for the level-up auto-download flag from
 * RemoteResourcesConfig.
 */
namespace RemoteResources
{
    public class RemoteResourceManagerSettings
    {
        public bool AutoDownloadNextLockedOnLevelUp { get; set; } = RemoteResourcesConfig.AutoDownloadNextLockedOnLevelUp;
    }
}
