/*
 * Decides, after a loyalty social status change, whether to show the OneReward widget, and records
 * in loyalty settings that the change was handled. Execute passes through a chain of guards,
 * optionally reloads user info through layered retry and error strategies, then compares the
 * stored old status with the current one. Only a rise opens the widget; it is bracketed by
 * analytics events, and the stored status and handled flag are saved first. A force-update
 * exception during the reload is routed to OnForceUpdateRequired, which shows a mandatory update
 * popup.
 */
using System.Threading.Tasks;
using Autofac;
using Evtero;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Env.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using XLog;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.TotalRewardsSocial.Service;

namespace BRITEVEX.Shared.TotalRewardsSocial
{
    public class OpenOneRewardWidgetIfTierUpCommand
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("OpenOneRewardWidgetIfTierUpCommand", null);

        private const LogCategory BaseCategory = LogCategory.Feature | LogCategory.Social;
                
        private readonly GameSession _gameSession;
        private readonly LoyaltyService _loyaltyService;
        private readonly LoyaltySettings _loyaltySettings;
        private readonly TrsService _trsService;
        private readonly LobbyApi _lobbyApi;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly CommandFactory _commandFactory;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly IApplicationMarketplace _applicationMarketplace;
        private readonly RenvatraAnalytics _analytics;


        public OpenOneRewardWidgetIfTierUpCommand(GameSession gameSession, LoyaltyService loyaltyService, LoyaltySettings loyaltySettings, TrsService trsService, LobbyApi lobbyApi, ExecutionStrategies executionStrategies, CommandFactory commandFactory, UIFactory uiFactory, IOverlayFactory overlayFactory, IApplicationMarketplace applicationMarketplace, RenvatraAnalytics analytics)
        {
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _loyaltySettings = loyaltySettings;
            _trsService = trsService;
            _lobbyApi = lobbyApi;
            _executionStrategies = executionStrategies;
            _commandFactory = commandFactory;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _applicationMarketplace = applicationMarketplace;
            _analytics = analytics;
        }

        /// <summary>
        /// The controller supplies the view context and stop token for popups and cancellation;
        /// reloadUserInfos allows a server refresh of the user before the comparison.
        /// </summary>
        public async Task Execute(ControllerBase controller, bool reloadUserInfos)
        {
            Log.Debug(BaseCategory, $"Loyalty status change handled status = {_loyaltySettings.StatusChangeHandled.Value}.");

            // Disabled TRS is the only early exit that sets the handled flag, so the change is
            // never acted on later.
            if (!_trsService.Enabled)
            {
                Log.Debug(BaseCategory, "TRS is not enabled. Marking loyalty status change as handled.");
                _loyaltySettings.StatusChangeHandled.Value = true;

                return;
            }

            // Returns without setting the flag, so a later call can still handle the change once
            // TRS is initialized; the maintenance exit below does the same.
            if (!_trsService.Initialized)
            {
                Log.Debug(BaseCategory, "TRS is not initialized yet. Loyalty status change will be handled later.");

                return;
            }
          
            if (_loyaltyService.IsMaintenance || _trsService.IsMaintenance)
            {
                Log.Debug(BaseCategory, "Either TRS or loyalty service is is maintenance.");
                
                return;
            }

            // After the flag is set, later calls stop here and neither reload nor show anything.
            if (_loyaltySettings.StatusChangeHandled.Value)
            {
                Log.Debug(BaseCategory, "Loyalty status change already handled.");
                
                return;
            }
            
            Log.Debug(BaseCategory, "Handling loyalty status change...");

            // The reload happens only when the stored status differs from the service's, e.g.
            // stored 2 and current 3; equal values skip the network call.
            if (reloadUserInfos && _loyaltySettings.OldSocialStatus.Value != _loyaltyService.SocialStatus)
            {
                Log.Debug(BaseCategory | LogCategory.Api, "Reloading user info.");

                // Each With wraps the call in another strategy: retry with a popup when there is
                // no internet, retry with a generic error popup while the call completes with a
                // null result, run OnForceUpdateRequired on ForceUpdateException, and return an
                // empty OperationResult on a recoverable exception.
                var reloadUserInfosResult = await Exec.AsyncBlock(() => _lobbyApi.GetUserInfo().AsOperationResult())
                    .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func,
                        controller.ViewContext, new OperationResult<GetUserInfoResponse>(), controller.StopToken))
                    .With(func => _executionStrategies.RetryOnConditionWithPopup(func,
                        r => r.IsCompleted && r.Result == null,
                        () => _uiFactory.CreateAndInitialize<ConnectionLostPopup>().SetGenericErrorText(),
                        controller.ViewContext, new OperationResult<GetUserInfoResponse>(), controller.StopToken))
                    .With(func => _executionStrategies.ExecuteOnException<ForceUpdateException, OperationResult<GetUserInfoResponse>>(func,
                        () => OnForceUpdateRequired(controller)))
                    .With(func => _executionStrategies.ReturnOnRecoverableException(func, new OperationResult<GetUserInfoResponse>()))
                    .Build();
                
                // The session user is replaced only on completion; otherwise the comparison below
                // uses the existing loyalty data.
                if (reloadUserInfosResult.IsCompleted)
                {
                    _gameSession.SetUser(reloadUserInfosResult.Result);
                }
            }

            // Checked after the awaited reload, so a stopped controller neither shows the widget
            // nor marks the change handled.
            if (controller.StopToken.IsCancellationRequested)
            {
                return;
            }
            
            // Only an increase shows the widget: stored 1 and current 2 opens it, while stored 2
            // and current 1 only sets the flag and leaves the stored status unchanged.
            if (_loyaltySettings.OldSocialStatus.Value < _loyaltyService.SocialStatus)
            {
                Log.Debug(BaseCategory, "Showing OneReward popup. Marking loyalty status change as handled.");

                _analytics.LogEvent(() => new TrsStatusUpShowingEvent());
                
                // Both values are saved before the widget is awaited, so the same rise is not
                // shown again even if the widget flow does not finish.
                _loyaltySettings.OldSocialStatus.Value = _loyaltyService.SocialStatus;
                _loyaltySettings.StatusChangeHandled.Value = true;
                
                await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(controller);
                
                // Logged only after the widget command's task completes.
                _analytics.LogEvent(() => new TrsStatusUpClosedEvent());
            }
            else
            {
                Log.Debug(BaseCategory, "Marking loyalty status change as handled.");
                
                _loyaltySettings.StatusChangeHandled.Value = true;
            }
        }

        /// <summary>
        /// Shows the update popup as mandatory and opens the marketplace update page only when the
        /// popup result is completed.
        /// </summary>
        private async Task OnForceUpdateRequired(ControllerBase controller)
        {
            var result = await ControllerExtensions.CreateAndShowPopup<Unit>(controller, _overlayFactory,
                () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsMandatory());

            if (result.IsCompleted)
            {
                _applicationMarketplace.OpenUpdatePage();
            }
        }
    }
}
