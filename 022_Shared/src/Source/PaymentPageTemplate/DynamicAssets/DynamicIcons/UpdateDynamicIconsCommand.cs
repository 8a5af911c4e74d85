/*
 * Fetches media for the given icon names from the dynamic assets service. Each result is stored in
 * the shared repository as a stream image asset, which disposes any asset it replaces.
 */
using System.Threading;
using System.Threading.Tasks;
using PaymentPageTemplate.API.DynamicIconsContract;
using BRITEVEX.DynamicAssets.API;

namespace PaymentPageTemplate.DynamicAssets.DynamicIcons
{
    public class UpdateDynamicIconsCommand : IUpdateDynamicBenefitIconsCommand
    {
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly DynamicAssetsRepository _assetsRepository;
        private readonly DynamicAssetsSettings _settings;

        public UpdateDynamicIconsCommand(IDynamicAssetsService dynamicAssetsService, DynamicAssetsRepository assetsRepository, DynamicAssetsSettings settings)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _assetsRepository = assetsRepository;
            _settings = settings;
        }

        public async Task Execute(string[] iconNames, CancellationToken stopToken = default(CancellationToken), string assetId = "")
        {
            // A caller-supplied asset id is used only when AssetIdValidationModel accepts it;
            // otherwise the id from settings is used.
            var tempAssetId = AssetIdValidationModel.IsValid(assetId) ? assetId : _settings.DynamicIconsAssetId;

            var icons = await _dynamicAssetsService.GetMediaAssetsWithCache(tempAssetId, iconNames, stopToken, true);

            // Results are stored even if stopToken was signalled after the fetch returned.
            foreach (var icon in icons)
            {
                _assetsRepository.UpdateIcon(icon.Key, icon.Value);
            }
        }
    }
}
