/*
 * Reads the preloader image asset id from the dynamic config key
 * "preloader:preloader_image_asset_id". When the key is missing, it logs an error and returns
 * NotValidAssetId, so callers must compare against that field instead of expecting a failure.
 */
using DynamicConfig;
using XLog;
using XLog.Sinks.Extensions;

namespace BRITEVEX.Arena.Splash.Dynamic
{
    public class DynamicSpashConfigSettings
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("DynamicSpashConfigSettings");

        public readonly string PreloaderAsset = "imageUrl";
        public readonly string NotValidAssetId = string.Empty;

        private readonly IDynamicConfig _dynamicConfig;

        public DynamicSpashConfigSettings(IDynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
        }

        public string GetAssetId()
        {
            if (!_dynamicConfig.TryGet("preloader:preloader_image_asset_id", out string asset))
            {
                asset = NotValidAssetId;
                Log.Error("Can not find 'preloader_image_asset_id' field in config file");
            }
            return asset;
        }
    }
}
