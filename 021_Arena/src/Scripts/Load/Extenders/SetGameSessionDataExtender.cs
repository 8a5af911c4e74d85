/*
 * Reads the games, bonus, promotions and club results that earlier load steps stored by name, and
 * gives them to the shared game session in one SetState call. It then asks the thread environment
 * to publish a "GameSessionReady" event that carries the session. It also stores a fresh, empty
 * object under SetGameSessionData. Last, when the previous session showed the OS notification
 * dialog, it clears that flag and logs two push-notification analytics events that reflect the OS
 * notification state.
 */
using System;
using SYDENOR.Common.Utils.TaskResultNode;
using System.Threading.Tasks;
using EventBus;
using Evtero.Threading;
using BRITEVEX.Analytics;
using RenvatraAnalytics = BRITEVEX.Analytics.RenvatraAnalytics;
using BRITEVEX.Arena.Load.Interfaces;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Jackpot.Model.GameSession;
using BRITEVEX.Promotions.Repository;
using SM.Segmentation.API;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.Events;
using BRITEVEX.Shared.ApplicationLoading;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;

namespace BRITEVEX.Arena.Load.Extenders
{
    using PromotionsRepository = BRITEVEX.Promotions.Repository.PromotionsRepository;
    public class SetGameSessionDataExtender : TaskResultNodeBase
    {
        private readonly GameSession _gameSession;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Lazy, so the push service is only resolved when the previous-session dialog flag is set.
        /// </summary>
        private readonly Lazy<IPushService> _pushServiceLazy;
        private readonly IAppSettings _appSettings;
        private readonly IEventBusPublisher _eventBusPublisher;
        private readonly IThreadEnvironment _threadEnvironment;

        public SetGameSessionDataExtender(GameSession gameSession, 
                                          RenvatraAnalytics analytics, 
                                          Lazy<IPushService> pushServiceLazy, 
                                          IAppSettings appSettings,
                                          IEventBusPublisher eventBusPublisher,
										  IThreadEnvironment threadEnvironment)
        {
            _gameSession = gameSession;
            _analytics = analytics;
	        _pushServiceLazy = pushServiceLazy;
	        _appSettings = appSettings;
	        _eventBusPublisher = eventBusPublisher;
	        _threadEnvironment = threadEnvironment;
        }
        
        public override Task Execute()
        {
            // Each as-cast yields null when a result is missing or has another type. These nulls
            // go to SetState without any check.
            var gamesRepository = GetResult(RepositoryNames.GamesRepository) as GamesRepository;
            var bonusModel = GetResult(RepositoryNames.BonusModel) as BonusModel;
            var promotionsRepository = GetResult(RepositoryNames.PromotionsRepository) as PromotionsRepository;
            // This key is a string literal, not a RepositoryNames constant, so it must match,
            // character for character, the name the producing step stores.
            var slotoClubModel = GetResult("ISlotoClubModelRepository") as ISlotoClubModelRepository;

            UpdateSession(gamesRepository, bonusModel, promotionsRepository, slotoClubModel);

            // The stored value is a new object with no data; SetState has already run before it is
            // stored.
            SetResult(RepositoryNames.SetGameSessionData, new object());
            return Task.FromResult(Task.CompletedTask);
        }

        private void UpdateSession(GamesRepository gamesRepository, 
								   BonusModel bonusModel,
			                       PromotionsRepository promotions,
								   ISlotoClubModelRepository slotoClubModel)
        {
            _gameSession.SetState(gamesRepository, bonusModel, promotions, slotoClubModel);
            // The publish goes through MarshalAsync, so it may run after UpdateSession returns.
            // The session state is already set by then.
            _threadEnvironment.MarshalAsync(SendGameSessionReady);
            LogNotificationSettings();
        }

        private void SendGameSessionReady()
        {
            _eventBusPublisher.Publish("General", "GameSessionReady", _gameSession);
        }

        private void LogNotificationSettings()
        {
            // The flag is cleared before the OS state is queried, so each time the flag is set
            // yields at most one round of events.
            if (_appSettings.OSDialogWasShownInPreviousSession.Value)
            {
                _appSettings.OSDialogWasShownInPreviousSession.Value = false;

                PushNotificationsState osNotificationState = _pushServiceLazy.Value.IsEnabledInOSSettings();

                // A Disabled state logs nothing. Enabled gives the action "0", and any other state
                // that is not Disabled gives "1".
                if (osNotificationState != PushNotificationsState.Disabled)
                {
                    // The notification type is the string "5", and the same value goes into both
                    // events.
                    string notificationType = 5.ToString();
                    string osAction = osNotificationState == PushNotificationsState.Enabled ? "0" : "1";

                    var eventSuccess = _analytics.CreateEventBuilder(PushNotificationEvents.PushNotificationImpressionSuccess(notificationType))
                                            .ApplyFunnel("push_notification")
                                            .Build();

                    var eventAction = _analytics.CreateEventBuilder(PushNotificationEvents.PushNotificationUserAction(notificationType, osAction))
                                            .ApplyFunnel("push_notification")
                                            .Build();

                    // Both events use the "push_notification" funnel and are logged in this order:
                    // impression success first, then the user action.
                    _analytics.LogEvent(eventSuccess);
                    _analytics.LogEvent(eventAction);
                }
            }
        }
    }
}
