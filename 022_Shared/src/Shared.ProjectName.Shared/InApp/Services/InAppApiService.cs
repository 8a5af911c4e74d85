/*
 * Fetches in-app messages from the lobby API and enriches them with text loaded from dynamic
 * assets. All three fetch methods go through SendRequestSafe. SendRequestSafe does nothing during
 * maintenance and turns any exception into an empty array. After a fetch, PrepareInAppAssets
 * collects each message's AssetId, refreshes the asset cache, and reads every text asset into a
 * dictionary keyed by asset id and asset name. The configurator then applies that dictionary to
 * the messages. Maintenance also suppresses viewed-message updates, but user action requests are
 * sent regardless of it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Utils;
using SYDENOR.Common.Logging;
using BRITEVEX.DynamicAssets.API;
using BRITEVEX.InApp.API.Interfaces;
using BRITEVEX.InApp.API.Model;
using BRITEVEX.InApp.Services;
using SM.Segmentation.API;
using SM.Segmentation.API.Model;
using BRITEVEX.Shared.API;
using BRITEVEX.SkuHandler.API;
using BRITEVEX.SkuHandler.API.Model.Api;
using BRITEVEX.SkuHandler.API.Model.EventBus;
using XLog;
using InAppEventType = BRITEVEX.InApp.API.Model.InAppEventType;

namespace BRITEVEX.Shared.InApp
{
    public class InAppApiService: IInAppApiService
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(InAppApiService));

        private readonly ILobbyApi _lobbyApi;
        private readonly IFeatureProvider _featureProvider;

        private readonly IDynamicAssetsService _assetsService;
        private readonly IInAppModelAssetConfigurator _modelConfigurator;

        private readonly InAppsSettings _inAppsSettings;

        public InAppApiService(ILobbyApi lobbyApi, IFeatureProvider featureProvider, IDynamicAssetsService assetsService, IInAppModelAssetConfigurator modelConfigurator, InAppsSettings inAppsSettings)
        {
            _lobbyApi = lobbyApi;
            _featureProvider = featureProvider;
            _assetsService = assetsService;
            _modelConfigurator = modelConfigurator;
            _inAppsSettings = inAppsSettings;
        }

        /// <summary>
        /// The flag is inverted: maintenance is reported while the InAppsMaintenanceStatus segment
        /// feature is not enabled.
        /// </summary>
        public bool IsInMaintenance => !_featureProvider.IsSegmentIdEnabled(GameFeature.InAppsMaintenanceStatus);

        /// <summary>
        /// Like both GetInAppsTask overloads, this only selects the lobby call. Maintenance checks,
        /// asset loading and error handling happen in SendRequestSafe.
        /// </summary>
        public Task<UserMessageModel[]> GetFilteredInAppsTask(string inAppsIds)
        {
            return SendRequestSafe(() => _lobbyApi.GetFilteredUserMessages(inAppsIds));
        }

        public Task<UserMessageModel[]> GetInAppsTask()
        {
            return SendRequestSafe(() => _lobbyApi.GetUserMessages());
        }

        public Task<UserMessageModel[]> GetInAppsTask(InAppEventType inAppEventType, string eventValue)
        {
            return SendRequestSafe(() => _lobbyApi.GetUserMessages(inAppEventType, eventValue));
        }

        /// <summary>
        /// Does nothing during maintenance. Only AppException is caught and logged, so any other
        /// exception reaches the caller.
        /// </summary>
        public async Task UpdateViewedInApp(long id)
        {
            if (IsInMaintenance)
            {
                return;
            }

            try
            {
                Log.Debug(LogCategory.Feature | LogCategory.Application | LogCategory.Api, $"Send InApps {id} viewed");
                await _lobbyApi.UpdateViewedInApp(id);
            }
            catch (AppException exception)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Couldn't update last seen in-app message Id to " + id, exception);
            }
        }
        
        /// <summary>
        /// Unlike the other calls, this one has no maintenance check and no catch, so lobby
        /// failures propagate to the caller.
        /// </summary>
        public async Task SendUserActionRequest(long inAppId, long ctaId, MessageAction actionId)
        {
            await _lobbyApi.SendUserActionRequest(inAppId, ctaId, actionId);
        }
        
        /// <summary>
        /// Runs the lobby call, then asset preparation, then model configuration, in that order,
        /// because the configurator needs the asset texts. A failure in any of these steps is
        /// logged as a warning and yields an empty array instead of an exception.
        /// </summary>
        private async Task<UserMessageModel[]> SendRequestSafe(Func<Task<UserMessageModel[]>> taskFunc)
        {
            if (IsInMaintenance)
            {
                return Array<UserMessageModel>.Empty;
            }

            try
            {
                Log.Debug(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Get InApps");

                var messageModels = await taskFunc();
                
                var assetData = await PrepareInAppAssets(messageModels);

                _modelConfigurator.Configure(messageModels, assetData);

                return messageModels;
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Failed to get InApps", ex);
                return Array<UserMessageModel>.Empty;
            }
        }
        
        public async Task<Dictionary<string, string>> PrepareInAppAssets(UserMessageModel[] models)
        {
            // While the setting is off, an empty dictionary is returned, so the configurator
            // receives no asset text.
            if (!_inAppsSettings.IsUpdateDataFromAssetsEnabled)
            {
                Log.Info("Game feature InAppUpdateFromAssets is disabled.");
                return new Dictionary<string, string>(0);
            }
            
            // Only messages with non-null Data and a non-empty AssetId contribute an asset id.
            var assetArray = models
                .Where(model => model.Data != null && !string.IsNullOrEmpty(model.Data.AssetId))
                .Select(model => model.Data.AssetId).ToArray();

            // This only warns and then continues. For example, with 3 messages of which 2 carry an
            // AssetId, it logs 2 against 3 and still loads those 2.
            if (assetArray.Length != models.Length)
            {
                Log.Warn($"PrepareAssetData return {assetArray.Length} assets count when server send {models.Length} models count.");
            }

            // With no asset ids, the cache update and the reads are skipped entirely.
            if (assetArray.Length == 0)
            {
                return new Dictionary<string, string>(0);
            }

            // The cache is refreshed before any text is read, so the reads below use up-to-date
            // assets.
            await _assetsService.UpdateAssetsCacheIfNeeded(assetArray);

            // models.Length is only a capacity hint, because one asset id can have several names.
            var assetData = new Dictionary<string, string>(models.Length);
            foreach (var assetsId in assetArray)
            {
                var assetsNames = _assetsService.GetAssetNames(new[] { assetsId });
                foreach (var assetsName in assetsNames)
                {
                    // Two messages that share an AssetId produce the same keys. The indexer
                    // assignment overwrites those entries, so duplicates do not throw.
                    var key = string.Format(InAppModelComposer.AssetKeyPattern, assetsId, assetsName);
                    // The texts are fetched one after another, each awaited before the next is
                    // requested.
                    assetData[key] = await _assetsService.GetTextAssetWithCache(assetsId, assetsName);
                }
            }
            
            return assetData;
        }
        
    }
}
