/*
 * Loads named assets of one type for the current machine from the dynamic-asset service. The
 * machine id is formatted into an asset id, and that id's cache is refreshed and then checked.
 * Only after that are the named assets fetched one after another into a dictionary keyed by name.
 * A null result means either cancellation or an asset id that did not end up cached. A returned
 * dictionary can still lack names whose asset came back null.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.FeatureMachineCommon.Api;
using BRITEVEX.FeatureMachineCommon.Common.Interactor;
using XLog;

namespace BRITEVEX.FeatureMachineCommon.Common.Service.Services
{
    public class MachineDynamicAssetsService : IMachineDynamicAssetsService
    {
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly IMachineViewContext _context;
        private readonly IMachineConfig _config;
        
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(MachineDynamicAssetsService));

        public MachineDynamicAssetsService(IDynamicAssetsService dynamicAssetsService,
            IMachineViewContext context,
            IMachineConfig config)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _context = context;
            _config = config;
        }

        public async Task<Dictionary<string, T>> LoadDynamicAssets<T>(IEnumerable<string> assetNames,
            CancellationToken token) where T : class
        {
            // With a format "machine_{0}" and the machine id "42", the asset id is "machine_42".
            var assetId = string.Format(_config.AssetIdNameFormat, _context.MachineId);

            if (!await PreLoadAssets(assetId, token))
            {
                return null;
            }

            return await LoadAssets<T>(assetId, assetNames, token);
        }

        /// <summary>
        /// PreLoad dynamic assets
        /// </summary>
        private async Task<bool> PreLoadAssets(string assetId, CancellationToken token)
        {
            // Cancellation is checked only after the cache update finishes, because the token is
            // not passed to that update.
            var assetIds = new[] {assetId};
            await _dynamicAssetsService.UpdateAssetsCache(assetIds);

            if (token.IsCancellationRequested)
            {
                return false;
            }

            if (!_dynamicAssetsService.CheckIfCached(assetIds))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Load dynamic assets
        /// </summary>
        private async Task<Dictionary<string, T>> LoadAssets<T>(string assetId, IEnumerable<string> assetNames,
            CancellationToken token) where T : class
        {
            var assets = new Dictionary<string, T>();

            foreach (var assetName in assetNames)
            {
                var asset = await _dynamicAssetsService.GetAssetWithCache<T>(new[] {assetId}, assetName, token);

                // Cancellation after any fetch discards the assets already loaded and returns null
                // instead of a partial dictionary.
                if (token.IsCancellationRequested) return null;
                if (asset == null)
                {
                    Log.Error($"Missing asset {assetName}");
                    continue;
                }

                // Add throws ArgumentException if assetNames repeats a name.
                assets.Add(assetName, asset);
            }

            return assets;
        }
    }
}
