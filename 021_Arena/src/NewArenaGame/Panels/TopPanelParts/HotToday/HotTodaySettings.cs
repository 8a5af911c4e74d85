/*
 * Supplies the hot today asset id from dynamic config, looking it up again on every call instead
 * of caching it.
 */
using DynamicConfig;
using XLog;

namespace BRITEVEX.Arena.Panels.TopPanelParts.HotToday
{
    public class HotTodaySettings
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("HotTodaySettings");

        //-------------------------------------------------------------
        // Methods (Public)
        //-------------------------------------------------------------
        public HotTodaySettings(IDynamicConfig dynamicConfig)
        {
            _dynamicConfig = dynamicConfig;
        }
        
        public long GetAssetId()
        {
            long assetId;
            // When the key is missing, the error is logged and -1 is returned instead of throwing.
            // Each call with a missing key logs again.
            if (!_dynamicConfig.TryGet("hot_today:hot_today_assets_id", out assetId))
            {
                Log.Error("Can not find 'hot_today_assets_id' field in config file.");
                assetId = NotValidAssetId;
            }

            return assetId;
        }

        //-------------------------------------------------------------
        // Fields (Private)
        //-------------------------------------------------------------
        private readonly IDynamicConfig _dynamicConfig;

        //-------------------------------------------------------------
        // Fields (Private Const)
        //-------------------------------------------------------------
        private const long NotValidAssetId = -1;
    }
}
