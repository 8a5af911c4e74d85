/*
 * Invites social-network friends who are not yet app users, plugging into the friends-picker flow
 * that the base controller drives. LoadFriends fetches invitable friends, keeps only non-app users
 * sorted by first name and pre-checked, and returns them with the total friend count. ProcessImpl
 * sends the invites with a fixed message and returns how many were sent. The remaining overrides
 * show error or info popups. When ForTrigger is true, they also log analytics events, some tagged
 * with Trigger, and record when the popup opened.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Gifts.Controller;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using Evtero;
using XLog;
using BRITEVEX.Shared.Analytics.EventStreaming;
using EventStreaming;

namespace BRITEVEX.Shared.Friends
{
    public class InviteFriendsPopupController : FriendsPickerProcessingControllerBase
    {
        static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("InviteFriendsPopupController");
        readonly RenvatraAnalytics _analytics;
        readonly ISocialNetwork _socialNetwork;
        readonly UIFactory _uiFactory;
        readonly IOverlayFactory _loadingOverlayFactory;
        readonly FriendsAndGiftsTriggerSettings _settings;
        readonly IEventStreaming _es;

        /// <summary>
        /// Inserted into the analytics paths when ForTrigger is true, e.g.
        /// "/invite/trigger-{Trigger}/sent/".
        /// </summary>
        public InviteFriendsTrigger Trigger;

        public InviteFriendsPopupController(RenvatraAnalytics analytics, ISocialNetwork socialNetwork, UIFactory uiFactory,
            IOverlayFactory loadingOverlayFactory, ExecutionStrategies executionStrategies, FriendsAndGiftsTriggerSettings settings, IEventStreaming es)
            : base(uiFactory, loadingOverlayFactory, executionStrategies)
        {
            _analytics = analytics;
            _socialNetwork = socialNetwork;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _settings = settings;
            _es = es;
            SelectAll = false;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            if (ForTrigger)
            {
                Popup.ForInvliteFriendsTrigger();
            }
        }

        protected override async Task<int> ProcessImpl(FriendsPickerListModel[] friends)
        {
            // Only the ids are passed on; the returned count comes from the social network and
            // need not equal friends.Length.
            var sentCount = await _socialNetwork.InviteFriendsAsync(AppResources.ComeToPlayRenvatra, friends.Select(f => f.Id));

            if (ForTrigger)
            {
                _analytics.TrackUI(
                    ForTrigger ? string.Format("/invite/trigger-{0}/sent/", Trigger) : "/invite/sent/");
                _analytics.LogEvent((() => { return new TriggeredPopupActionInviteFriendsCompletedEvent(); }));
            }
            return sentCount;
        }

        protected override Task ShowProcessApiErrorPopup(IViewContext lockContext, ApiResponseException exception)
        {
            // API errors get the same generic popup as other failures, so the exception details
            // are not shown.
            return ShowProcessErrorPopup(lockContext);
        }

        protected override Task ShowProcessErrorPopup(IViewContext lockedContext)
        {
            // The body joins two resource lines with CRLF so the popup shows them on separate
            // lines.
            return ControllerExtensions.CreateAndShowPopup(this, _loadingOverlayFactory, () =>
                _uiFactory.CreateAndInitialize<GenericErrorPopup>().WithText(new PopupTextDescriptor(
                    AppResources.Popups_title_OopsEMark,
                    AppResources.Popups_line_InviteNotSent + "\r\n" + AppResources.Popups_line_PleaseTryAgain,
                    AppResources.Popups_btnName_Ok)), viewContext: lockedContext);
        }

        protected override async Task OnAreadySentToAllFriends()
        {
            await ControllerExtensions.CreateAndShowPopup(this, _loadingOverlayFactory, () =>
                _uiFactory.CreateAndInitialize<GenericInfoPopup>().WithoutButtons(AppResources.Popups_title_Awesome,
                    AppResources.Popups_line_YouSentInvitesToFriends));
        }

        /// <summary>
        /// Logs an impression-fail event for triggered popups, then falls back to the base
        /// handling.
        /// </summary>
        protected override Task OnZeroFriends()
        {
            if (ForTrigger)
            {
                _analytics.LogEvent(() => { return new TriggeredPopupInviteFriendsImpressionFailEvent(); });
            }
            return base.OnZeroFriends();
        }

        /// <summary>
        /// Same fail event as OnZeroFriends, since in both cases no popup with friends gets shown.
        /// </summary>
        protected override Task OnNoFriendsToSent()
        {
            if (ForTrigger)
            {
                _analytics.LogEvent(() => { return new TriggeredPopupInviteFriendsImpressionFailEvent(); });
            }
            return base.OnNoFriendsToSent();
        }

        protected override void BeforePopupOpened()
        {
            if (ForTrigger)
            {
                // Stamped in local time before the popup is shown, so the time is kept even if the
                // user then cancels.
                _settings.InviteFriendsLastTimestamp = DateTime.Now;
                _analytics.LogEvent(() => { return new TriggeredPopupInviteFriendsImpressionSuccessEvent(); });
            }
        }

        protected override void OnPopupClosed()
        {
            if (ForTrigger)
            {
                // Tags the close path with the trigger and pairs it with a cancel event.
                _analytics.TrackUI(string.Format("/invite/trigger-{0}/closed/", Trigger));
                _analytics.LogEvent(
                    () => { return new TriggeredPopupActionInviteFriendsCancelEvent(); });
            }
        }

        protected override async Task<Tuple<FriendsPickerListModel[], int>> LoadFriends()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Loading friends for invite...");
            // ConfigureAwait(false) lets the rest run off the calling context; what follows only
            // builds models and touches no UI.
            var allFriends = await _socialNetwork.GetFriends(SocialNetworkFriend.Kind.Invitable).ConfigureAwait(false);
            // The filter drops app users but the returned count uses allFriends, e.g. 10 invitable
            // friends with 3 app users give 7 models and a count of 10.
            var nonAppUserFriends = allFriends.Where(f => !f.IsAppUser).OrderBy(f => f.FirstName).ToArray();

            // Each model's picture delegate returns the friend's PictureUrl whenever it is set,
            // ignoring the requested size, and only otherwise builds an avatar URI from id, width
            // and height.
            return Tuple.Create(
                nonAppUserFriends.Select(f => new FriendsPickerListModel(
                    (string id, int width, int height) => f.PictureUrl
                        ?? _socialNetwork.GetUserAvatarUriDelegate(id, width, height)
                    )
                {
                    Id = f.Id,
                    FirstName = f.FirstName,
                    LastName = f.LastName,
                    IsChecked = true
                }).ToArray(),
                allFriends.Count);
        }
    }
}
