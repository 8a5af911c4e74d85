/*
 * Reads the icons asset id from dynamic config once, at construction. A missing key falls back to
 * an empty string. Later config changes are not picked up by an existing instance.
 */
using Core;
using DynamicConfig;

namespace PaymentPageTemplate.DynamicAssets
{
    public class DynamicAssetsSettings
    {
        public readonly string DynamicIconsAssetId;
        
        public DynamicAssetsSettings(IDynamicConfig dynamicConfig)
        {
            DynamicIconsAssetId = GetIconsAssetId(dynamicConfig, "payment_page_facelift:icons_asset_id");
        }

        private static string GetIconsAssetId(IDynamicConfig dynamicConfig, string assetId)
        {
            if (dynamicConfig.TryGet(assetId, out string value))
            {
                return value;
            }

            return string.Empty;
        }
    }
}
