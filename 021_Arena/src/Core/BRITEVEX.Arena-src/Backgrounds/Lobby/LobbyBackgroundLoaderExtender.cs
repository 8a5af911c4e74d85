/*
 * A loading step that fetches the lobby background image and hands the stream to the background
 * provider. It runs only when the segment feature is enabled and a background asset id is
 * configured. It waits at most the configured number of seconds; if the download has not finished
 * successfully by then, nothing is passed on and the step still completes.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using BRITEVEX.DynamicAssets.API;
using SM.Segmentation.API;

namespace BRITEVEX.Arena.Backgrounds
{
    public class LobbyBackgroundLoaderExtender : TaskResultNodeBase
    {
        private readonly LobbyBackgroundProvider _lobbyBackgroundProvider;
        private readonly LobbyBackgroundSettings _lobbyBackgroundSettings;
        private readonly IDynamicAssetsService _dynamicAssetsService;
        private readonly IFeatureProvider _featureProvider;

        public LobbyBackgroundLoaderExtender(LobbyBackgroundProvider lobbyBackgroundProvider,
            LobbyBackgroundSettings lobbyBackgroundSettings, IDynamicAssetsService dynamicAssetsService,
            IFeatureProvider featureProvider)
        {
            _lobbyBackgroundProvider = lobbyBackgroundProvider;
            _lobbyBackgroundSettings = lobbyBackgroundSettings;
            _dynamicAssetsService = dynamicAssetsService;
            _featureProvider = featureProvider;
        }

        public override async Task Execute()
        {
           await LoadBackgroundAsset();
        }

        private async Task LoadBackgroundAsset()
        {
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.EnableLobbyNewBackgroundFeature))
                return;
            var backgroundAssetId = _lobbyBackgroundSettings.GetAssetId();
            // GetAssetId returns NotValidAssetId when the config key is missing, so a missing key
            // ends the step here.
            if (backgroundAssetId == _lobbyBackgroundSettings.NotValidAssetId)
                return;
            var getAssetTask = GetBackgroundAsset(backgroundAssetId);
            // WhenAny returns as soon as either task ends, so the step never waits past the
            // timeout. The download is not cancelled, and its late result is ignored.
            await Task.WhenAny(getAssetTask,
                Task.Delay(TimeSpan.FromSeconds(_lobbyBackgroundSettings.WaitLoadingTimeoutSeconds)));
            // Only a successful download is used. A faulted or cancelled task is dropped without
            // rethrowing, because WhenAny does not surface its exception. A completed task that
            // yields null still goes through, and the provider logs and ignores it.
            if (getAssetTask.Status == TaskStatus.RanToCompletion)
            {
                _lobbyBackgroundProvider.LoadBackground(getAssetTask.Result);
            }
        }

        private Task<Stream> GetBackgroundAsset(string assetsId)
        {
            return _dynamicAssetsService.GetMediaAsset(assetsId, _lobbyBackgroundSettings.BackgroundAssets);
        }
    }
}
