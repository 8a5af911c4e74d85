/*
 * Shows friend-scoreboard toasts after a spin result arrives or after a mega win is shown. It
 * handles two kinds of notice offered by the notification provider: a top-win notice and a
 * friend-passing notice. For each notice the provider hands over, gates built from feature
 * segmentation, login mode, the current spin response, user level and a stored cooldown decide
 * whether it goes to the notification scheduler. Either way an impression success or failure
 * analytics event is logged. The friend-passing cooldown lives in the shared settings object,
 * which this component updates after each shown notice.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using Core.Utils;
using ReelsEngine.BaseGame.StateMachine.States;
using SYDENOR.Common.ToastNotifications;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.Extensions;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.FriendScoreboard.API.Contracts;
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Slots.Components.Composite;
using BRITEVEX.Machines.Networking.Model;
using SM.Segmentation.API;
using GameFeatureEvents = BRITEVEX.Analytics.FeaturesTracking.GameFeatureEvents;

namespace BRITEVEX.Machines.Slots.Components.FriendScoreboard
{
    public class FriendScoreboardNotificationComponent : SlotComponentBase, IEventHandler
    {
        private readonly IFriendScoreboardNotificationProvider _notificationProvider;
        private readonly NotificationScheduler _notificationScheduler;
        private readonly IGameSession _gameSession;
        private readonly IFeatureProvider _featureProvider;
        private readonly IUserInfoProvider _userInfoProvider;
        private readonly FriendScoreboardNotificationSettings _settings;
        private readonly RenvatraAnalytics _analytics;

        public FriendScoreboardNotificationComponent(IFriendScoreboardNotificationProvider notificationProvider, NotificationScheduler notificationScheduler, IGameSession gameSession, IFeatureProvider featureProvider, IUserInfoProvider userInfoProvider, FriendScoreboardNotificationSettings settings, RenvatraAnalytics analytics)
        {
            _notificationProvider = notificationProvider;
            _notificationScheduler = notificationScheduler;
            _gameSession = gameSession;
            _featureProvider = featureProvider;
            _userInfoProvider = userInfoProvider;
            _settings = settings;
            _analytics = analytics;
        }

        /// <summary>
        /// Both the segment flag and the login mode's friend gift support are needed; either one
        /// off blocks every notice.
        /// </summary>
        private bool IsFeatureAvailable => _featureProvider.IsSegmentIdEnabled(GameFeature.FriendScoreBoardFeature) && _gameSession.LoginMode.SupportsFriendGifts;
        /// <summary>
        /// Reads the response held by the make-request state. A bonus or scatter result, or the
        /// first free spin, blocks notices for this spin.
        /// </summary>
        private bool IsBonusNext => StateMachine.MakeRequest.CurrentResponse.IsBonus || StateMachine.MakeRequest.CurrentResponse.IsScatter;
        private bool IsFreeSpinsBegin => StateMachine.MakeRequest.CurrentResponse.FreeSpins.IsBegin;

        private bool CanShowNotification => IsFeatureAvailable && !IsBonusNext && !IsFreeSpinsBegin;

        /// <summary>
        /// Top-win notices add a level floor. With a minimum of 10, a level 9 user gets an
        /// impression-fail event instead of the toast.
        /// </summary>
        private bool CanShowTopWinNotification =>
            CanShowNotification && _userInfoProvider.UserLevel >= _settings.TopWinNotificationMinLevel;

        /// <summary>
        /// Spin-response entry point. Both responses are ignored and the work finishes
        /// synchronously, so it returns an already completed task.
        /// </summary>
        public Task HandleEvent(SpinResponseEx current, SpinResponseEx previous)
        {
            ShowNotifications();
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// Returning true for a mega win marks the event as handled and skips the base handler; any
        /// other event goes to the base.
        /// </summary>
        protected override bool HandleEvent(IEvent e)
        {
            if (e is MegaWinShownEvent)
            {
                ShowNotifications();
                return true;
            }

            return base.HandleEvent(e);
        }

        /// <summary>
        /// Top win is tried before friend passing, so when both are ready the scheduler receives
        /// them in that order.
        /// </summary>
        private void ShowNotifications()
        {
            ShowTopWinNotification();
            ShowFriendPassingNotification();
        }

        private void ShowTopWinNotification()
        {
            // No event is logged when the provider has no top-win notice; the gates are checked
            // only once one exists.
            if (_notificationProvider.TryGetTopWinNotification(out var notification))
            {
                if (CanShowTopWinNotification)
                {
                    LogTopWinImpressionSuccess();
                    _notificationScheduler.Show(notification);
                }
                else
                {
                    LogTopWinImpressionFail();
                }
            }
        }

        private void ShowFriendPassingNotification()
        {
            if (_notificationProvider.TryGetFriendPassingNotification(out var notification))
            {
                var now = DateTime.Now;
                // Uses local time and a strict comparison. With a one hour cooldown and the last
                // notice at 10:00, a notice at 10:30 fails because 30 minutes is not over an hour,
                // and one at 11:01 is shown.
                if (CanShowNotification && now - _settings.FriendPassingNotificationShownLastDate > _settings.FriendPassingNotificationCoolDown)
                {
                    LogFriendPassingImpressionSuccess();
                    _notificationScheduler.Show(notification);
                    // Storing the show time restarts the cooldown. Failed attempts leave it
                    // unchanged, so they do not delay the next try.
                    _settings.FriendPassingNotificationShownLastDate = now;
                }
                else
                {
                    LogFriendPassingImpressionFail();
                }
            }
        }

        #region Analytics

        /// <summary>
        /// All four analytics helpers build a bank-type dialog event for the transaction funnel.
        /// Success events pass a fixed string field, and failure events tag a client-side error
        /// code.
        /// </summary>
        private void LogTopWinImpressionSuccess()
        {
            var sparkCacheAnalytics = _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(GameFeatureTypes.Bank, GameFeatureDialogTypes.Topwin, "n"))
                .ApplyFunnel("transaction").Build();
            _analytics.LogEvent(sparkCacheAnalytics);
        }

        private void LogTopWinImpressionFail()
        {
            var sparkCacheAnalytics = _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.Bank, GameFeatureDialogTypes.Topwin, GameFeatureErrorCodeTypes.Client))
                .ApplyFunnel("transaction").Build();
            _analytics.LogEvent(sparkCacheAnalytics);
        }

        private void LogFriendPassingImpressionSuccess()
        {
            var sparkCacheAnalytics = _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(GameFeatureTypes.Bank, GameFeatureDialogTypes.FriendPass, "n"))
                .ApplyFunnel("transaction").Build();
            _analytics.LogEvent(sparkCacheAnalytics);
        }

        private void LogFriendPassingImpressionFail()
        {
            var sparkCacheAnalytics = _analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.Bank, GameFeatureDialogTypes.FriendPass, GameFeatureErrorCodeTypes.Client))
                .ApplyFunnel("transaction").Build();
            _analytics.LogEvent(sparkCacheAnalytics);
        }

        #endregion
    }
}
