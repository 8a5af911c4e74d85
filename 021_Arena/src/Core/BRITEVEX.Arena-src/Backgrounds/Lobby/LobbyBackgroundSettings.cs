/*
 * Reads the lobby background configuration. The load timeout is read once at construction. The
 * background asset id is read on each GetAssetId call, and a missing key falls back to
 * NotValidAssetId with an error log. BackgroundAssets is the field name passed with the id when
 * the media asset is fetched.
 */
using DynamicConfig;
using XLog;

namespace BRITEVEX.Arena.Backgrounds
{
    public class LobbyBackgroundSettings
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(LobbyBackgroundSettings));
        private readonly IDynamicConfig _dynamicConfig;
        public readonly string BackgroundAssets = "imageUrl";
        public readonly string NotValidAssetId = string.Empty;
        public readonly int WaitLoadingTimeoutSeconds;

        public LobbyBackgroundSettings(IDynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
            // Read once, so a later config change to the timeout is not seen by this instance.
            WaitLoadingTimeoutSeconds = dynamicConfig.Get<int>("lobby_background:wait_loading_timeout_seconds");
        }

        public string GetAssetId()
        {
            // Read on every call rather than cached, so each load sees the current config value.
            if (!_dynamicConfig.TryGet("lobby_background:background_asset_id", out string backgroundAssetId))
            {
                backgroundAssetId = NotValidAssetId;
                Log.Error("Can not find 'background_assets_id' field in config file");
            }

            return backgroundAssetId;
        }
    }
}
