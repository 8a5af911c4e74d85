/*
 * Prepares the loading splash for the remote-asset download. It initializes the permission
 * settings first. Only when the settings say the size should be shown does it raise the event that
 * shows the remaining megabytes. If cancelling is also allowed, it raises the event that shows a
 * cancel option.
 */
using System.Threading.Tasks;
using BRITEVEX.Arena.AssetsPermissions.Settings;
using BRITEVEX.Shared.ApplicationLoading;

namespace BRITEVEX.Arena.AssetsPermissions.Command
{
    public class AssetsPermissionsConfigureSplashCommand : IAssetsPermissionsConfigureSplashCommand
    {
        private readonly ApplicationLoadingEventAggregator _loadingEventAggregator;
        private readonly IAssetsPermissionsSettings _settings;

        public AssetsPermissionsConfigureSplashCommand(ApplicationLoadingEventAggregator loadingEventAggregator,
            IAssetsPermissionsSettings settings)
        {
            _loadingEventAggregator = loadingEventAggregator;
            _settings = settings;
        }

        public async Task Execute()
        {
            // Init must finish before the flags are read, because IsNeedToShowSize,
            // RemainingSizeMb and IsAbleToCancel are set only inside it.
            await _settings.Init();
            if (_settings.IsNeedToShowSize)
            {
                _loadingEventAggregator.ShowDownloadSize.Raise(_settings.RemainingSizeMb);
                if (_settings.IsAbleToCancel)
                    _loadingEventAggregator.ShowDownloadCancel.Raise();
            }
        }
    }
}
