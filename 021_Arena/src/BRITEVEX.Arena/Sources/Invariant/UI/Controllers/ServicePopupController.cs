/*
 * Runs a service popup that changes shared runtime settings and triggers test actions.
 * OnInitialize builds the popup, seeds it with the current running-log flag, HTTP delay flag and
 * game time multiplier, and subscribes a handler to each of its events. The handlers write to the
 * Game, PaymentApi static flags, the debug display and the delay-capable HTTP factory, or start
 * async actions: log upload, fake bonus controllers, a popup tour and an app reset. OnStart shows
 * the popup and completes with Unit.Nothing when the show task ends, and OnDispose disposes the
 * popup, so OnInitialize must run first.
 */
using System;
using System.Linq;
using Autofac;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.DebugInfo;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Arena.Dev;
using BRITEVEX.Arena.Dev.UI;
using BRITEVEX.Arena.Arena.MegaBonus;
using BRITEVEX.Arena.Arena.LottoBonus;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using SyncPclStorage;
using XLog;

namespace BRITEVEX.Arena.Dev
{
    using Game = Evtero.Game;
    public class ServicePopupController : ControllerWithResultBase
    {
        private const string URL = "http://collector.example/logs/collect";
        private readonly UIFactory _uiFactory;
        private readonly Game _game;
        private readonly IDebugDisplay _debugDisplay;
        private readonly IKeyValueStorage _settingsStorage;
        private readonly IDeviceInfo _deviceInfo;
        private readonly AppSettings _settings;
        private readonly IOverlayFactory _overlayFactory;
        /// <summary>
        /// Delegate called once per upload with the collector URL, producing a fresh sender each
        /// time.
        /// </summary>
        private readonly LogSender.Factory _createLogSender;
        private readonly ControllerFactory _conrollerFactory;
        private readonly IComponentContext _componentContext;
        /// <summary>
        /// Null whenever the injected HttpClientFactory is not the delay-capable subtype, which is
        /// why every use checks for null.
        /// </summary>
        private readonly HttpClientFactoryWithDelayOption _httpClientFactoryWithDelayOption;
        private readonly ResourceManager _resourceManager;
        private readonly IDirectory _remoteAssetsDirectory;
        private ServicePopup _servicePopup;

        public ServicePopupController(UIFactory uiFactory, Game game, IDebugDisplay debugDisplay,
            IKeyValueStorage settingsStorage, IDeviceInfo deviceInfo, AppSettings settings,
            IOverlayFactory overlayFactory, HttpClientFactory httpClientFactory, LogSender.Factory createLogSender
            , ControllerFactory conrollerFactory, IComponentContext componentContext, ResourceManager resourceManager
            , IDirectory remoteAssetsDirectory
            )
        {
            _uiFactory = uiFactory;
            _game = game;
            _debugDisplay = debugDisplay;
            _settingsStorage = settingsStorage;
            _deviceInfo = deviceInfo;
            _settings = settings;
            _overlayFactory = overlayFactory;
            _createLogSender = createLogSender;
            _conrollerFactory = conrollerFactory;
            _componentContext = componentContext;
            _resourceManager = resourceManager;
            _remoteAssetsDirectory = remoteAssetsDirectory;
            // The as cast yields null instead of throwing when the factory lacks the delay option.
            _httpClientFactoryWithDelayOption = httpClientFactory as HttpClientFactoryWithDelayOption;
        }

        private void ServicePopupOnTimeMultiplicatorChanged(int i)
        {
            // The value from the popup is written to the shared Game instance without any range
            // check.
            _game.TimeMultiplicator = i;
        }

        private void ServicePopupToggleVerifyShouldFailBeforeUpdate(bool verifyShouldFail)
        {
            // A static flag, so it affects every PaymentApi user in the process until it is
            // toggled back.
            PaymentApi.VerifyTransactionFailBeforeUpdate = verifyShouldFail;
        }

        private void ServicePopupToggleVerifyShouldFailAfterUpdate(bool verifyShouldFail)
        {
            PaymentApi.VerifyTransactionFailAfterUpdate = verifyShouldFail;
        }

        private async void SendLogs()
        {

            // Declared outside the using block so the response is still available after the
            // overlay closes, which happens before the result popup opens.
            var serverResponse = string.Empty;
            using (_overlayFactory.Show(ViewContext))
            {
                var lastLogs = GetLastLogs();
                // Four newline-separated lines: device name, OS name, OS version, then full
                // version.
                var deviceInfo = string.Format("{0}\n{1}\n{2}\n{3}", _deviceInfo.DeviceName, _deviceInfo.OsName, _deviceInfo.OsVersion, _deviceInfo.GetFullVersion());

                var logSender = _createLogSender(URL);
                serverResponse = await logSender.SendLogs(lastLogs, deviceInfo);
            }
            // The response is cut into 120-character chunks and only the first three are kept, so
            // a 500-character reply shows characters 0 to 359 as three lines.
            var r = await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<GenericPopup>()
                .WithOneButton(AppResources.Popups_btnName_Okay, AppResources.Popups_title_TakeALookMan,
                    serverResponse.SplitBy(120).Take(3).ToArray()));
        }

        private byte[][] GetLastLogs()
        {
            var fileTargets = LogExtensions.GetFileTargets(LogManager.Default.Config);
            // Passes 2 to CollectLastLogs for every configured file target and flattens the
            // results, so three targets returning two entries each give six byte arrays.
            var lastLogs = fileTargets.SelectMany(t => t.CollectLastLogs(2)).ToArray();
            return lastLogs;
        }

        private async void ResetApp()
        {
            try
            {
                // Logout errors are swallowed so the reset goes ahead even when logout fails.
                await _componentContext.Resolve<ISocialNetwork>().LogoutAsync();
            }
            catch
            {
            }
            _settingsStorage.Clear();
            _settings.Guid.Value = null;
            // Remote assets are removed only when resources come from the server, and the
            // ResourceManager is disposed before its directory is deleted.
            if (_resourceManager.DownloadFromServer)
            {
                _resourceManager.Dispose();
                Delete(_remoteAssetsDirectory);
            }
            // FailFast ends the process at once, so nothing after it runs and the controller never
            // completes.
            Environment.FailFast("Resetting application");
        }

        /// <summary>
        /// Depth-first recursion that empties the directory but leaves the directory itself in
        /// place. An exception in one subdirectory is swallowed so its siblings and this
        /// directory's files are still processed, and a null file list ends the call early.
        /// </summary>
        private void Delete(IDirectory dir)
        {
            if (!dir.Exists())
                return;
            var directories = dir.GetDirectories("*");
            if (directories != null)
            {
                foreach (var directory in directories)
                {
                    try
                    {
                        Delete(directory);
                    }
                    catch
                    {
                    }
                }
            }
            var files = dir.GetFiles("*");
            if (files == null)
                return;
            foreach (var file in files)
            {
                file.DeleteSafe();
            }
        }

        private void PopupOnToggleLogs(bool logsOn)
        {
            _debugDisplay.ShowRunningLog = logsOn;
        }

        protected override void OnInitialize()
        {
            // False when the factory is not delay-capable, so the popup starts with slow responses
            // off.
            var delaySlowResonse = _httpClientFactoryWithDelayOption != null && _httpClientFactoryWithDelayOption.Delay;
            _servicePopup = _uiFactory.CreateAndInitialize<ServicePopup>();
            _servicePopup.Content.SetOptions(_debugDisplay.ShowRunningLog, delaySlowResonse);
            _servicePopup.Content.ToggleLogs += PopupOnToggleLogs;
            _servicePopup.Content.SendLogs += SendLogs;
            _servicePopup.TimeMultiplicatorChanged += ServicePopupOnTimeMultiplicatorChanged;
            _servicePopup.Content.ToggleVerifyShouldFailBeforeUpdate += ServicePopupToggleVerifyShouldFailBeforeUpdate;
            _servicePopup.Content.ToggleVerifyShouldFailAfterUpdate += ServicePopupToggleVerifyShouldFailAfterUpdate;
            _servicePopup.Content.ToggleSlowResponse += ToggleSlowResponse;
            // Seeds the popup with the multiplier the game is using right now.
            _servicePopup.CurrentTimeMultiplicator = _game.TimeMultiplicator;
            _servicePopup.ResetClicked += ResetApp;
            _servicePopup.Content.Boom += Boom;
            _servicePopup.Content.LottoClicked += ContentOnLottoClicked;
            _servicePopup.Content.MegaBonusClicked += ContentOnMegaBonusClicked;
            _servicePopup.Content.AllPopupsClicked += ContentOnAllPopupsClicked;
        }

        private async void ContentOnMegaBonusClicked()
        {
            await this.CreateAndAddController<MegaBonusController, Unit>(_conrollerFactory, _overlayFactory,
                mbc => {
                    // Set in the setup callback so the controller is marked fake before it runs.
                    mbc.IsFake = true;
                });
        }

        private async void ContentOnLottoClicked()
        {
            await this.CreateAndAddController<LottoBonusController, Unit>(_conrollerFactory, _overlayFactory,
                lbc => {
                    lbc.IsFake = true;
                });
        }

        private async void ContentOnAllPopupsClicked()
        {
            var allPopupsTest = new AllPopupsTest(this, _overlayFactory, _uiFactory, ViewContext);
            await allPopupsTest.TestAllPopups();
        }

        private void ToggleSlowResponse(bool slow)
        {
            // Without a delay-capable factory the toggle has no effect.
            if (_httpClientFactoryWithDelayOption != null)
                _httpClientFactoryWithDelayOption.Delay = slow;
        }

        private void Boom()
        {
            // Thrown on purpose from the event handler, so it surfaces wherever the popup raises
            // Boom.
            throw new AppException("Booooom!");
        }

        protected override async void OnStart()
        {
            // Completion waits for the show task, which takes StopToken, to finish.
            await ViewContext.Show(_servicePopup, StopToken);
            Complete(Unit.Nothing);
        }

        protected override void OnStop()
        {
        }

        protected override void OnDispose()
        {
            // Releases the popup created in OnInitialize.
            _servicePopup.Dispose();
        }
    }
}
