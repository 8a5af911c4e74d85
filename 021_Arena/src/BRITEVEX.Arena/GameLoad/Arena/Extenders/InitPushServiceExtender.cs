/*
 * Sets up push notifications during load. Execute collects the balance, loyalty service and user
 * info published by earlier nodes, refreshes push user info from them and the session, creates the
 * push service, subscribes to its state changes and awaits its initialization. When the state
 * changes with registration complete and both tokens present, the tokens are sent to the user info
 * API and a registration event is logged. Dispose removes the subscription.
 */
using System;
using System.Threading.Tasks;
using SYDENOR.Common.Utils.TaskResultNode;
using SYDENOR.Common.Logging;
using BRITEVEX.Analytics;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Trs.API.Contracts.Service;
using XLog;
using Core;
using BRITEVEX.Analytics.EventStreaming.Events;

namespace BRITEVEX.Arena.Load.Extenders
{
    public class InitPushServiceExtender : TaskResultNodeBase, IDisposable
    {
        /// <summary>
        /// Provider name attached to the push registration analytics event.
        /// </summary>
        public const string AppboyProvider = "Appboy";

        private static readonly XLog.Logger Log = LogManager.Default.GetLogger(nameof(InitPushServiceExtender));

        private readonly Lazy<IPushService> _pushServiceLazy;
        private readonly IUpdateUserInfoApi _updateUserInfoApi;
        private readonly IAppSettings _appSettings;
        private readonly IGameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;

        public InitPushServiceExtender(Lazy<IPushService> pushServiceLazy,
            IUpdateUserInfoApi updateUserInfoApi,
            IAppSettings appSettings, 
            IGameSession gameSession, 
            RenvatraAnalytics analytics, 
            ISocialNetworkProfileProvider socialNetworkProfileProvider)
        {
            _pushServiceLazy = pushServiceLazy;
            _updateUserInfoApi = updateUserInfoApi;
            _appSettings = appSettings;
            _gameSession = gameSession;
            _analytics = analytics;
            _socialNetworkProfileProvider = socialNetworkProfileProvider;
        }

        /// <summary>
        /// Checks IsValueCreated so that disposing never forces creation of the push service just
        /// to remove a handler, which can only exist once the service was created.
        /// </summary>
        public void Dispose()
        {
            if (_pushServiceLazy.IsValueCreated)
            {
                _pushServiceLazy.Value.PushNotificationsStateChanged -= OnPushNotificationsStateChanged;
            }
        }

        public override async Task Execute()
        {
            // Each as cast yields null when its key is missing or holds another type; those nulls
            // are passed on unchanged to PushUserInfo.Update.
            var balanceModel = GetResult("BalanceModel") as IBalance;
            var loyaltyService = GetResult("ILoyaltyService") as ILoyaltyService;
            var userInfoProvider = GetResult("UserInfo") as IUserInfoProvider;
            
            await InitializePushService(balanceModel, loyaltyService, userInfoProvider);
        }

        /// <summary>
        /// async void, so the event raiser cannot await it; only AppException is caught here, and
        /// other exceptions from the update are not handled in this method.
        /// </summary>
        private async void OnPushNotificationsStateChanged(PushNotificationsState state)
        {
            Log.Info("OnPushNotificationsStateChanged");
            var pushService = _pushServiceLazy.Value;
            var supplierToken = pushService.SupplierToken;
            var pushToken = pushService.DeviceToken;
            // The device must be registered and both tokens must be non-empty; otherwise the state
            // change is only logged.
            if (pushService.IsRegisteredForPushes && !string.IsNullOrEmpty(supplierToken) && !string.IsNullOrEmpty(pushToken))
            {
                try
                {
                    await _updateUserInfoApi.UpdateMobileUserInfo(supplierToken, pushToken);

                    // Logged only after the update succeeds; an AppException skips this analytics
                    // event and leaves a warning instead.
                    LogPushRegistered(pushToken);
                }
                catch (AppException exception)
                {
                    Log.Warn(LogCategory.ThirdParty | LogCategory.Init | LogCategory.Api, "Failed to update mobile user info", exception);
                }
            }
        }
        
        private void LogPushRegistered(string pushToken)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.RegisteredForPushEvent(pushToken, AppboyProvider))
                .ApplyFunnel("loading")
                .Build());
        }

        private void LogNotificationsEnabledState()
        {
            // A null setting counts as disabled: null gives "disabled", false gives "disabled",
            // true gives "enabled".
            var state = _appSettings.NotificationsEnabled != null && _appSettings.NotificationsEnabled.Value ? "enabled" : "disabled";
            _analytics.LogEvent(_analytics.CreateEventBuilder(ES.NotificationsStateOnLoginEvent(state))
                .ApplyFunnel("loading")
                .Build());
        }

        private async Task InitializePushService(IBalance balance,
                                                ILoyaltyService loyaltyService, 
                                                IUserInfoProvider userInfoProvider)
        {
            Log.Info("InitializePushService");
            PushUserInfo.Update(userInfoProvider, balance, _gameSession, loyaltyService, _socialNetworkProfileProvider);
            var pushService = _pushServiceLazy.Value;
            // Subscribing before Initialize means a state change raised during initialization
            // already reaches the handler; Dispose removes this subscription.
            pushService.PushNotificationsStateChanged += OnPushNotificationsStateChanged;
            
            LogNotificationsEnabledState();
            
            // ConfigureAwait(false): the awaited continuation need not resume on the caller's
            // synchronization context.
            await pushService.Initialize().ConfigureAwait(false);
        }
    }
}
