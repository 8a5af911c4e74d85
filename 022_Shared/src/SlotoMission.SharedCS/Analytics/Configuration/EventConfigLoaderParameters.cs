/*
 * Holds two settings for EventConfigLoader: whether to try the server at all, and the config URL
 * it downloads from.
 */
namespace BRITEVEX.Analytics.Configuration
{
    public class EventConfigLoaderParameters
    {
        public readonly bool IsNeedToDownloadFromServer;
        public readonly string ConfigUrl;

        public EventConfigLoaderParameters(bool isNeedToDownloadFromServer, string configUrl)
        {
            IsNeedToDownloadFromServer = isNeedToDownloadFromServer;
            ConfigUrl = configUrl;
        }
    }
}
