/*
 * Requests media URLs for every default icon name, under the configured icons asset id, from the
 * dynamic assets service. Each returned URL string is wrapped as an image-typed asset, keyed by
 * the name the service returned. If cancellation is requested once the call completes, an empty
 * dictionary is returned, so the collecting command stores nothing from this provider.
 */
using PaymentPageTemplate.API.DynamicIconsContract;
using PaymentPageTemplate.API.Model;
using BRITEVEX.DynamicAssets;
using BRITEVEX.DynamicAssets.API;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace PaymentPageTemplate.DynamicAssets.DynamicIcons
{
    public class DefaultDynamicIconsProvider : IPaymentPageDynamicAssetsProvider
    {
        private readonly DynamicAssetsSettings _assetsSettings;

        private readonly IDynamicAssetsService _dynamicAssetsService;

        public DefaultDynamicIconsProvider(DynamicAssetsSettings assetsSettings, IDynamicAssetsService dynamicAssetsService)
        {
            _assetsSettings = assetsSettings;
            _dynamicAssetsService = dynamicAssetsService;
        }

        public async Task<Dictionary<string, IPaymentPageDynamicAsset>> ProvideAssets(CancellationToken token)
        {
            // The string names (the map's values) are requested, not the enum keys.
            IEnumerable<string> icons = DynamicIconsName.DefaultDynamicIconsMap.Select(p => p.Value);
            Dictionary<string, string> dynamicIcons = await _dynamicAssetsService.GetMediaUrlAssetsWithCache(_assetsSettings.DynamicIconsAssetId, icons.ToArray(), token, false);
            if (token.IsCancellationRequested)
            {
                return new Dictionary<string, IPaymentPageDynamicAsset>();
            }
            Dictionary<string, IPaymentPageDynamicAsset> assetResults = new Dictionary<string, IPaymentPageDynamicAsset>();
            foreach (KeyValuePair<string, string> icon in dynamicIcons)
            {
                // Add cannot hit a duplicate here, because the keys come from another dictionary.
                assetResults.Add(icon.Key, new StringPaymentPageDynamicAsset(icon.Value, DynamicAssetsType.Image));
            }
            return assetResults;
        }
    }
}
