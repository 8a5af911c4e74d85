/*
 * Handles the splash's cancel-download request. After initialization it listens for the cancel
 * event, withdraws the download permission through the settings and shows a popup with the
 * remaining size. If the popup completes, the settings record that permission was granted;
 * otherwise only a trace is logged. The subscription lasts from initialize to dispose, not from
 * start to stop.
 */
using Evtero.Scene.V3;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Arena.AssetsPermissions.Settings;
using BRITEVEX.Arena.AssetsPermissions.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.Shared.ApplicationLoading;
using XLog;

namespace BRITEVEX.Arena.AssetsPermissions.Controller
{
    public class AssetsPermissionsCancellationController : UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(AssetsPermissionsCancellationController));
        private readonly RenvatraGame _renvatraGame;
        private readonly ApplicationLoadingEventAggregator _loadingEventAggregator;
        private readonly IAssetsPermissionsSettings _settings;

        public AssetsPermissionsCancellationController(RenvatraGame renvatraGame, UIFactory uiFactory,
            IAnonimusOverlayFactory overlayFactory, ApplicationLoadingEventAggregator loadingEventAggregator,
            IAssetsPermissionsSettings settings) : base(uiFactory, overlayFactory)
        {
            _renvatraGame = renvatraGame;
            _loadingEventAggregator = loadingEventAggregator;
            _settings = settings;
        }

        protected override void OnInitialize()
        {
            // Paired with the Unsubscribe in OnDispose, so the handler stays attached through any
            // number of start and stop cycles.
            _loadingEventAggregator.CancelAssetsDownloading.Subscribe(OnCancelAssetsDownloading);
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            _loadingEventAggregator.CancelAssetsDownloading.Unsubscribe(OnCancelAssetsDownloading);
        }

        /// <summary>
        /// An event handler, so it is async void: the raiser does not wait for the popup, and
        /// exceptions after the await do not reach it.
        /// </summary>
        private async void OnCancelAssetsDownloading()
        {
            // The size is captured before the popup is built and passed into it, so the popup
            // shows the same number the splash showed.
            var remainingSize = _settings.RemainingSizeMb;
            // With fake cancel off, this turns off the global download permission before the popup
            // appears; with it on, it only marks that a cancel happened.
            _settings.CancelDownloadPermission();
            var isCanceled =
                await
                    this.CreateAndShowPopup(() =>
                            UIFactory.CreateAndInitialize<AssetsRequiredPopup>().WithDownloadSize(remainingSize),
                        showingBehaviors: SYDENOR.Common.UI.ViewContext.ShowingBehaviors<AbstractNode>.SnapshotBackShowingBehavior())
                        .IsCompleted;
            // Despite the variable name, true is treated as consent. Setting the property stores
            // the current app version and raises PermissionToDownloadGranted.
            if (isCanceled)
            {
                Log.Trace(LogCategory.Application | LogCategory.Init, $"Permission for download granted");
                _settings.IsPermissionToDownloadGranted = true;
            }
            else
            {
                Log.Trace(LogCategory.Application | LogCategory.Init, $"AssetsRequiredPopup wasn't complete successfully");
            }
        }
    }
}
