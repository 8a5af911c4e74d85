/*
 * Decides whether the loading splash should show the remaining remote-asset download size and
 * offer a cancel, and tracks the user's download permission. Init reads dynamic-config flags. It
 * skips the prompt when permission was already granted for the current application version or when
 * less than 1 MB remains. Otherwise it stores the rounded size and the cancel options, so the
 * properties are meaningful only after Init completes. Granting permission saves the current
 * version in application settings, so later launches of the same version skip the prompt, and
 * raises PermissionToDownloadGranted.
 */
using System;
using System.Threading.Tasks;
using DynamicConfig;
using SYDENOR.Common;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Settings;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using XLog;

namespace BRITEVEX.Arena.AssetsPermissions.Settings
{
    public class AssetsPermissionsSettings : IAssetsPermissionsSettings
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AssetsPermissionsSettings));
        private readonly IDynamicConfig _dynamicConfig;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IAssetsDownloadPermissionComponent _permissionComponent;
        private readonly string _currentVersion;
        /// <summary>
        /// A persisted application setting that holds the app version for which download permission
        /// was last granted.
        /// </summary>
        private readonly SettingProperty<string> RemoteAssetsPermissionGrantedVersion;
        private bool _isPermissionToDownloadGranted;
        private bool _hasBeenCancelled;

        /// <summary>
        /// Starts as an empty delegate, so Invoke in the setter needs no null check.
        /// </summary>
        public event Action PermissionToDownloadGranted = () => { };

        public AssetsPermissionsSettings(IDynamicConfig dynamicConfig, IRemoteAssetsHandler assetsHandler,
            IAssetsDownloadPermissionComponent permissionComponent, IDeviceInfo deviceInfo,
            ApplicationSettingsProvider provider)
        {
            _dynamicConfig = dynamicConfig;
            _assetsHandler = assetsHandler;
            _permissionComponent = permissionComponent;
            _currentVersion = deviceInfo.ApplicationVersion;
            RemoteAssetsPermissionGrantedVersion = provider.GetProperty("RemoteAssetsPermissionGrantedVersion", string.Empty);
        }

        public async Task Init()
        {
            IsNeedToShowSize = _dynamicConfig.Get<bool>("lobby:display_download_sizes");
            Log.Info(LogCategory.Application | LogCategory.Init, $"Initializing settings IsNeedToShowSize {IsNeedToShowSize}");
            if (!IsNeedToShowSize)
            {
                return;
            }

            // Exact string equality, so any change to the application version brings the prompt
            // back.
            var isAlreadyAllowedForThisVersion = RemoteAssetsPermissionGrantedVersion.Value == _currentVersion;
            Log.Info(LogCategory.Application | LogCategory.Init, $"Initializing settings isAlreadyAllowedForThisVersion {isAlreadyAllowedForThisVersion}, allowed for {RemoteAssetsPermissionGrantedVersion.Value}, current {_currentVersion}");
            if (isAlreadyAllowedForThisVersion)
            {
                IsNeedToShowSize = false;
                return;
            }

            var downloaded = await _assetsHandler.GetDownloadedSizeAsync();
            // Converts the remaining bytes to megabytes by dividing by 1024 twice.
            var remainingSizeMb = (_assetsHandler.AssetsTotalSize - downloaded) / 1024 / 1024;
            Log.Info(LogCategory.Application | LogCategory.Init, $"Initializing settings remainingSizeMb {remainingSizeMb}");
            // When less than 1 MB remains, the prompt is hidden and the cancel flags are not read.
            // IsAbleToCancel and IsFakeCancel then keep their earlier values, which are false on a
            // first call.
            if (remainingSizeMb < 1)
            {
                RemainingSizeMb = 0;
                IsNeedToShowSize = false;
                return;
            }

            RemainingSizeMb = (int) Math.Round((double) remainingSizeMb);
            IsAbleToCancel = _dynamicConfig.Get<bool>("lobby:display_cancel_download_button");
            Log.Info(LogCategory.Application | LogCategory.Init, $"Initializing settings IsAbleToCancel {IsAbleToCancel}");
            // Decides whether a later CancelDownloadPermission really revokes the global
            // permission or only records the cancel.
            IsFakeCancel = _dynamicConfig.Get<bool>("lobby:alternative_cancel_download");
            Log.Info(LogCategory.Application | LogCategory.Init, $"Initializing settings IsFakeDownloadingCancel {IsFakeCancel}");
        }

        public void CancelDownloadPermission()
        {
            // Set in every case, so IsPermissionToDownloadWasCancelled becomes true even for a
            // fake cancel.
            _hasBeenCancelled = true;
            
            if (!IsFakeCancel)
                _permissionComponent.UpdateGlobalPermission(false);
        }

        public bool IsNeedToShowSize { get; private set; }
        public bool IsAbleToCancel { get; private set; }
        public int RemainingSizeMb { get; private set; }
        public bool IsFakeCancel { get; private set; }

        public bool IsPermissionToDownloadGranted
        {
            get { return _isPermissionToDownloadGranted; }
            // Any assignment, including false, overwrites the stored version and raises the event;
            // the controller in this document assigns only true.
            set
            {
                _isPermissionToDownloadGranted = value;
                RemoteAssetsPermissionGrantedVersion.Value = _currentVersion;
                PermissionToDownloadGranted.Invoke();
            }
        }

        /// <summary>
        /// True when cancelling was never offered or the user has cancelled at least once.
        /// </summary>
        public bool IsPermissionToDownloadWasCancelled => !IsAbleToCancel || _hasBeenCancelled;
    }
}
