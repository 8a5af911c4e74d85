/*
 * Keeps the cached background of the dynamic splash screen in sync with the asset the config
 * currently points to. It first records whether the feature is on. It then resolves the asset URL
 * and compares it with the URL saved from the last session. Only when the URL differs does it
 * delete the old cached file and download the new one. The saved URL is cleared when no valid URL
 * can be resolved, so a later session with a valid URL will download again.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Utils.TaskIteration;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.Arena.Splash.Dynamic;
using BRITEVEX.CommonViews.Splash;
using BRITEVEX.DynamicAssets.API;
using SM.Segmentation.API;
using Core.Cache;
using XLog;
using static SYDENOR.Common.Utils.TaskResultNode.TaskNodeResultKeyNames;
using static SYDENOR.Common.Logging.LogCategory;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class DownloadDynamicSplashExtender : TaskResultNodeBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger<DownloadDynamicSplashExtender>();

        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly DynamicSplashLocalSettings _localSettings;
        private readonly DynamicSpashConfigSettings _configSettings;
        private readonly CacheManager _cacheManager;

        /// <summary>
        /// This is re-read from the config settings on every access rather than cached.
        /// </summary>
        private string SplashBackgroundAssetsId => _configSettings.GetAssetId();

        public DownloadDynamicSplashExtender(IDynamicAssetsService dynamicAssetsService,
            DynamicSplashLocalSettings localSettings,
            DynamicSpashConfigSettings configSettings,
            CacheManager cacheManager)
        {
            _dynamicAssetsService = dynamicAssetsService;
            _localSettings = localSettings;
            _configSettings = configSettings;
            _cacheManager = cacheManager;
        }

        public override Task Execute()
        {
            // The segmentation profile must have been published by an earlier step, because it is
            // dereferenced without a null check.
            var features = GetResult(TaskNodeResultKeyNames.SegmentationProfile) as SegmentationProfile;
            return TryDownloadSplashScreenBackground(features);
        }

        private async Task TryDownloadSplashScreenBackground(SegmentationProfile featuresModel)
        {
            Log.Info(Feature, "SplashScreenBackground: Downloading is started...");

            // The flag is saved before any early return, so the setting always reflects this
            // session's feature state, including when the feature is off.
            _localSettings.IsDynamicSplashOnInLastSession.Value =
                featuresModel.Contains(GameFeature.DynamicLoadingScreen);
            if (!_localSettings.IsDynamicSplashOnInLastSession.Value)
            {
                Log.Info(Feature, "SplashScreenBackground: Downloading is finished (Feature is off)");
                return;
            }

            var assetUrl = await GetSplashBackgroundAssetUrl();

            if (string.IsNullOrEmpty(assetUrl))
            {
                // Clearing the saved URL means the next valid URL never matches it, so the
                // download will happen.
                _localSettings.BackgroundAssetsUrlInLastSession.Value = string.Empty;
                Log.Error("SplashScreenBackground: asset url is not valid");
                return;
            }

            // A matching URL means the cached file is still current. For example, if the last
            // session saved URL B and the config still resolves to B, nothing is removed or
            // downloaded.
            if (_localSettings.BackgroundAssetsUrlInLastSession.Value == assetUrl)
            {
                Log.Info(Feature,
                    "SplashScreenBackground: Downloading is finished (The version of resources has not changed)");
                return;
            }

            // The old file is removed using the previous session's URL. If that URL is empty, as
            // on a first run, RemoveAssetFromCache only logs and returns false.
            RemoveAssetFromCache(_localSettings.BackgroundAssetsUrlInLastSession.Value);

            await DownloadAssetWithCache(assetUrl);
        }

        /// <summary>
        /// The cache key is a hash of the URL, so a file can only be removed with the exact URL it
        /// was saved under. The boolean result is ignored by the caller.
        /// </summary>
        private bool RemoveAssetFromCache(string assetUrl)
        {
            if (string.IsNullOrEmpty(assetUrl))
            {
                Log.Info(Feature, $"SplashScreenBackground: Unable to remove asset with empty assetUrl.");
                return false;
            }

            Log.Info(Feature, $"SplashScreenBackground:  Remove asset from cache");
            var assetUrlHash = _cacheManager.CreateHash(assetUrl);

            return _cacheManager.RemoveFile(assetUrlHash);
        }

        private Task<Stream> DownloadAssetWithCache(string assetUrl)
        {
            if (string.IsNullOrEmpty(assetUrl))
            {
                Log.Info(Feature, $"SplashScreenBackground: Unable to download asset with empty assetUrl.");
                _localSettings.BackgroundAssetsUrlInLastSession.Value = string.Empty;
                return null;
            }

            Log.Info(Feature, $"SplashScreenBackground:  Download asset to cache");
            // The new URL is saved before the download task starts; the next session compares
            // against this value.
            _localSettings.BackgroundAssetsUrlInLastSession.Value = assetUrl;
            return _dynamicAssetsService
                .GetMediaAssetWithCache(SplashBackgroundAssetsId, _configSettings.PreloaderAsset);
        }

        private Task<string> GetSplashBackgroundAssetUrl()
        {
            // An asset id equal to the config's not-valid id short-circuits to an empty URL, which
            // the caller treats as invalid.
            if (SplashBackgroundAssetsId == _configSettings.NotValidAssetId)
            {
                Log.Error(Feature, $"SplashScreenBackground:  Not valid asset Id");
                return Task.FromResult(string.Empty);
            }

            return _dynamicAssetsService
                .GetMediaUrlAsset(SplashBackgroundAssetsId, _configSettings.PreloaderAsset);
        }
    }
}
