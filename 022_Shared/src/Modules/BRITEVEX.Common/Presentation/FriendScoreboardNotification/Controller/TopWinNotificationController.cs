/*
 * Presents top-win toasts on the shared friend scoreboard notification scene and turns a share
 * click into a gift-sharing command. While started, the controller is registered with the
 * notification scheduler and listens to the scene's ShareClicked and NotificationShown events.
 * Show stores the incoming notification and, for a TopWinNotification, shows the user's avatar
 * with the fireworks variant of the show animation. A share click logs analytics, confirms and
 * starts hiding on the scene, then runs ShareGiftCommand in the controller's view context.
 */
using System;
using Core.Utils;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.ToastNotifications;
using XLog;
using SYDENOR.Common.SocialNetwork;
using BRITEVEX.FriendScoreboard.API.Model.Notification;
using BRITEVEX.Shared.FriendScoreboard.Notification.UI;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.Shared.Gifts.Command;
using BRITEVEX.Shared.Gifts.Model.Sharings;
using BRITEVEX.AutofacExtensions.Factories;

namespace BRITEVEX.Shared.FriendScoreboard.Notification.Controller
{
    public class TopWinNotificationController : ControllerBase, INotificationPresenter
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TopWinNotificationController");

        /// <summary>
        /// Delegate factory taking the scene, so the parent can hand the same scene instance to
        /// this controller and to the friend-passing controller.
        /// </summary>
        public delegate TopWinNotificationController Factory(FriendScoreboardNotificationScene notificationScene);

        private readonly FriendScoreboardNotificationScene _notificationScene;
        private readonly IUserAvatarProvider _userAvatarProvider;
        private readonly NotificationScheduler _notificationScheduler;
        private readonly CommandFactory _commandFactory;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// Holds the last notification passed to Show, or null when that one was not a
        /// TopWinNotification. It is forwarded with NotificationShown.
        /// </summary>
        private TopWinNotification _topWinNotification;

        public event Action<INotificationPresenter, INotification> NotificationShown = delegate { };

        public TopWinNotificationController(
            FriendScoreboardNotificationScene notificationScene,
            IUserAvatarProvider userAvatarProvider,
            NotificationScheduler notificationScheduler,
            CommandFactory commandFactory,
            RenvatraAnalytics analytics)
        {
            _notificationScene = notificationScene;
            _userAvatarProvider = userAvatarProvider;
            _notificationScheduler = notificationScheduler;
            _commandFactory = commandFactory;
            _analytics = analytics;
        }

        public override bool HasFastInitialization => true;

        public SYDENOR.Common.ToastNotifications.Notification Type => SYDENOR.Common.ToastNotifications.Notification.TopWin;

        public void Show(INotification notification)
        {
            // Notification types other than TopWinNotification clear the stored value and leave
            // the scene unchanged.
            _topWinNotification = notification as TopWinNotification;
            if (_topWinNotification != null)
            {
                _notificationScene.ShowTopWin(new UserAvatarModel(
                    _topWinNotification.UserSnId, _userAvatarProvider.GetUserAvatarUriDelegateOrStub()));
            }
        }

        public INotification GetNotification => _topWinNotification;

        public void Hide()
        {
            _notificationScene.HideForceTopWin();
        }

        protected override void OnInitialize()
        {
        }

        protected override void OnStart()
        {
            // These subscriptions are undone in reverse order in OnStop, so scheduling and click
            // handling only happen between start and stop.
            _notificationScheduler.Register(this);
            _notificationScene.ShareClicked += OnShareClicked;
            _notificationScene.NotificationShown += OnNotificationShown;
        }

        protected override void OnStop()
        {
            _notificationScene.NotificationShown -= OnNotificationShown;
            _notificationScene.ShareClicked -= OnShareClicked;
            _notificationScheduler.Unregister(this);
        }

        protected override void OnDispose()
        {
        }

        private async void OnShareClicked()
        {
            LogUserAction();
            // The scene is updated before the command runs, so the confirmation and hide animation
            // do not wait for the share. Unlike the brag path, there is no context lock or overlay
            // here.
            _notificationScene.ShowShareConfirmed();
            _notificationScene.HideAfterClickTopWin();
            await _commandFactory.Get<ShareGiftCommand>().Execute(new FriendScoreboardTopWinSharing(), ViewContext);
        }

        private void OnNotificationShown()
        {
            // Passes the stored notification, which is null if the last Show call received another
            // type.
            NotificationShown(this, _topWinNotification);
        }

        private void LogUserAction()
        {
            Log.Info("Share clicked");
            var gameFeatureEvent = GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.FriendsScoreboardNotification, GameFeatureDialogTypes.TopWinDialog, GameFeatureDialogActionTypes.Click);
            _analytics.LogEvent(_analytics.CreateEventBuilder(gameFeatureEvent)
            .ApplyFunnel("transaction")
            .Build());
        }
    }
}
