/*
 * Presents friend-passing toasts on the shared friend scoreboard notification scene and handles
 * the user's brag response. Between OnStart and OnStop the controller is registered with the
 * notification scheduler and listens to the scene's BragClicked and NotificationShown events. The
 * scheduler hands it notifications through Show, which keeps the latest one in
 * _friendNotification. A later brag click reads that field to send a push notification to the
 * friend, then plays the hide-after-click animation. When the scene finishes an animation
 * sequence, the controller re-raises NotificationShown with itself and the stored notification.
 */
using System;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Network;
using Core.Utils;
using Evtero;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.ToastNotifications;
using SYDENOR.Common.UI;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.FriendScoreboard.API;
using BRITEVEX.FriendScoreboard.API.Contracts;
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.FriendScoreboard.Notification.UI;
using XLog;

namespace BRITEVEX.Shared.FriendScoreboard.Notification.Controller
{
    public class FriendPassingNotificationController : ControllerBase, INotificationPresenter
    {
        /// <summary>
        /// Autofac-style delegate factory that takes the scene, so the parent decides which scene
        /// instance this controller drives while the remaining constructor arguments are resolved
        /// for it.
        /// </summary>
        public delegate FriendPassingNotificationController Factory(FriendScoreboardNotificationScene notificationScene);

        private static readonly Logger Log = LogManager.Default.GetLogger("FriendPassingNotificationController");

        private readonly IUserAvatarProvider _userAvatarProvider;
        private readonly IOverlayFactory _overlayFactory;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly NotificationScheduler _notificationScheduler;
        private readonly RenvatraAnalytics _analytics;
        private readonly FriendScoreboardNotificationScene _notificationScene;
        private readonly FriendScoreboardPushNotificationApi _pushNotificationApi;

        /// <summary>
        /// Holds the last notification passed to Show, or null when that one was not a
        /// FriendPassingNotification. It is read by the brag handler and by the NotificationShown
        /// re-raise.
        /// </summary>
        private FriendPassingNotification _friendNotification;

        public event Action<INotificationPresenter, INotification> NotificationShown = delegate { };

        public FriendPassingNotificationController(
            FriendScoreboardNotificationScene notificationScene,
            IUserAvatarProvider userAvatarProvider,
            IOverlayFactory overlayFactory,
            ExecutionStrategies executionStrategies,
            INetworkStatusMonitor networkStatusMonitor,
            NotificationScheduler notificationScheduler,
            RenvatraAnalytics analytics,
            FriendScoreboardPushNotificationApi pushNotificationApi)
        {
            _notificationScene = notificationScene;
            _userAvatarProvider = userAvatarProvider;
            _overlayFactory = overlayFactory;
            _executionStrategies = executionStrategies;
            _networkStatusMonitor = networkStatusMonitor;
            _notificationScheduler = notificationScheduler;
            _analytics = analytics;
            _pushNotificationApi = pushNotificationApi;
        }

        public override bool HasFastInitialization => true;

        #region INotificationPresenter

        public SYDENOR.Common.ToastNotifications.Notification Type => SYDENOR.Common.ToastNotifications.Notification.FriendPassing;

        /// <summary>
        /// Any other INotification type casts to null, which clears the stored notification and
        /// leaves the scene untouched.
        /// </summary>
        public void Show(INotification notification)
        {
            _friendNotification = notification as FriendPassingNotification;
            if (_friendNotification != null)
            {
                _notificationScene.ShowFriendPassing(
                    _friendNotification.UserName,
                    new UserAvatarModel(_friendNotification.UserSnId, _userAvatarProvider.GetUserAvatarUriDelegateOrStub()));
            }
        }

        public INotification GetNotification => _friendNotification;

        public void Hide()
        {
            _notificationScene.HideForceFriendPassing();
        }

        #endregion

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // These subscriptions are undone in reverse order in OnStop, so a stopped controller
            // is neither scheduled nor reacts to scene clicks.
            _notificationScheduler.Register(this);
            _notificationScene.BragClicked += OnBragClicked;
            _notificationScene.NotificationShown += OnNotificationShown;
        }

        protected override void OnStop()
        {
            _notificationScene.NotificationShown -= OnNotificationShown;
            _notificationScene.BragClicked -= OnBragClicked;
            _notificationScheduler.Unregister(this);
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// The view context is locked and an overlay is shown while the push is sent, and the
        /// confirmation is shown inside that scope. The hide animation starts only after the
        /// overlay is disposed and the lock is released.
        /// </summary>
        private async void OnBragClicked()
        {
            LogUserAction();
            using (var lockedContext = await ViewContext.Lock())
            {
                using (_overlayFactory.Show(lockedContext))
                {
                    // The send is wrapped with the IgnoreException<AppException> execution
                    // strategy; the confirmation below runs once the awaited block completes.
                    await Exec.AsyncBlock(() => SendInvitation(_friendNotification.UserSnId, _friendNotification.SecretKey))
                              .With(func => _executionStrategies.IgnoreException<AppException>(func))
                              .Build();

                    _notificationScene.ShowBragConfirmed();
                }
            }
            _notificationScene.HideAfterClickFriendPassing();
        }

        private Task SendInvitation(string userId, string secretKey)
        {
            // When offline, the send fails fast with NoResponseException instead of calling the
            // push API.
            if (!_networkStatusMonitor.Status.IsConnected)
            {
                Log.Debug("Can't invite, no internet connection");
                throw new NoResponseException("No internet connection");
            }
            Log.Info("Inviting friend to play renvatra");
            // The API task is returned without awaiting it here; the awaiting caller observes its
            // completion or fault.
            Task sendNotificationTask = _pushNotificationApi.SendPushNotification(userId, secretKey);
            return sendNotificationTask;
        }

        private void OnNotificationShown()
        {
            NotificationShown(this, _friendNotification);
        }

        private void LogUserAction()
        {
            Log.Info("Brag clicked");
            var gameFeatureEvent = GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.FriendsScoreboardNotification, GameFeatureDialogTypes.FriendPassingDialog, GameFeatureDialogActionTypes.Click);
            _analytics.LogEvent(_analytics.CreateEventBuilder(gameFeatureEvent)
            .ApplyFunnel("transaction")
            .Build());
        }
    }
}
