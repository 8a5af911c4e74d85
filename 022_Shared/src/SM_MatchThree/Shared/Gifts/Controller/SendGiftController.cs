/*
 * Runs the send-gift friends picker on top of a shared picker base: it loads app friends, drops
 * those the gift manager refuses or who already received today, and shows the rest sorted and
 * pre-checked. On confirm, ProcessImpl sends GiftType to the selected ids and then records
 * analytics. API failures with the send-limit code get their own popup, and all other failures get
 * a generic one. GiftBack is read in OnInitialize, so it has to be set before initialisation to
 * change the popup.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Facade;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.Triggers.Infra;
using BRITEVEX.Shared.Gifts.Triggers.Scene.View;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Resources;
using XLog;

namespace BRITEVEX.Shared.Gifts.Controller
{
    public class SendGiftController : FriendsPickerProcessingControllerBase
    {
        private readonly static Logger Log = LogManager.Default.GetLogger("SendGiftController");

        /// <summary>
        /// API error code that makes ShowProcessApiErrorPopup show the send-limit popup instead of
        /// the generic one.
        /// </summary>
        private const long SendLimitErrorCode = 1008;

        private ISocialNetwork _socialNetwork;
        private readonly RenvatraAnalytics _analytics;
        private UIFactory _uiFactory;
        private readonly GiftManager _giftManager;
        private readonly IGiftApi _giftApi;
        private IOverlayFactory _loadingOverlayFactory;
        private readonly FriendsAndGiftsTriggerSettings _settings;
        private readonly EventStreaming.IEventStreaming _es;

        public SendGiftsTrigger Trigger;
        public CouponType GiftType;
        public bool GiftBack;

        public SendGiftController(ISocialNetwork socialNetwork,
                                  RenvatraAnalytics analytics,
                                  ExecutionStrategies executionStrategies,
                                  GiftManager giftManager,
                                  IGiftApi giftApi,
                                  UIFactory uiFactory,
                                  IOverlayFactory loadingOverlayFactory,
                                  FriendsAndGiftsTriggerSettings settings,
                                  EventStreaming.IEventStreaming es)
            : base(uiFactory, loadingOverlayFactory, executionStrategies)
        {
            _socialNetwork = socialNetwork;
            _analytics = analytics;
            _uiFactory = uiFactory;
            _loadingOverlayFactory = loadingOverlayFactory;
            _settings = settings;
            _es = es;

            _giftManager = giftManager;
            _giftApi = giftApi;
            // Set after the base constructor runs, so it replaces any default the base assigns.
            SelectAll = true;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // The two checks are independent: when both flags are true, both popup setups run, and
            // the GiftBack one runs last.
            if (ForTrigger)
            {
                Popup.ForSendGiftsTrigger();
            }
            if (GiftBack)
            {
                Popup.ForSendGiftsBackTrigger();
            }
        }

        protected override Task ShowProcessApiErrorPopup(IViewContext lockContext, ApiResponseException exception)
        {
            Log.Warn(LogCategory.Feature | LogCategory.Api, "Api error occured", exception);
            // Only this exact code gets the send-limit variant of the collect-limit popup; every
            // other code falls through to the generic send-failure popup.
            if (exception.ErrorCode == SendLimitErrorCode)
            {
                return this.CreateAndShowPopup(_loadingOverlayFactory,
                    () => _uiFactory.CreateAndInitialize<CollectLimitPopup>().SendLimit(),
                    lockContext);
            }
            return ShowProcessErrorPopup(lockContext);
        }

        protected override Task ShowProcessErrorPopup(IViewContext lockedContext)
        {
            return this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                .WithText(new PopupTextDescriptor(AppResources.Popups_title_OopsEMark,
                    AppResources.Popups_line_YourGiftCouldNotBeSent + "\r\n" + AppResources.Popups_line_PleaseTryAgain,
                    AppResources.Popups_btnName_Ok)), lockedContext);
        }

        protected override async Task<Tuple<FriendsPickerListModel[], int>> LoadFriends()
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Loading friends for gifts...");
            // Only app friends are fetched. The method just builds data after this await, so
            // continuing without the captured context is harmless.
            var friends = await _socialNetwork.GetFriends(SocialNetworkFriend.Kind.App).ConfigureAwait(false);

            Log.Info(LogCategory.Feature | LogCategory.Api, "Extract friends, who can receive gifts today");
            // A null response becomes an empty array, and groups or types with no list are
            // skipped. The result is a flat array of every receiver id, with duplicates kept; for
            // example, types listing [a,b] and [b] yield [a,b,b].
            var todayRecievers = ((await _giftApi.GetTodayReceivers())?.dailyStats ?? new CouponGroupDailyStatus[0])
                .Where(g => g.types != null).SelectMany(g => g.types).Where(t => t.receivers != null).SelectMany(t => t.receivers).ToArray();
            // A friend stays only if the gift manager allows it and the id is absent from today's
            // receivers. Contains scans the whole array once per friend.
            var sendableFriends = friends.Where(f => _giftManager.CanSendGiftTo(f.Id) && !todayRecievers.Contains(f.Id));

            // Rows are sorted by full name and start checked. Each row gets the social network's
            // avatar delegate so it can resolve its picture by Id.
            var toArray = sendableFriends.OrderBy(f => f.FullName)
                .Select(f => new FriendsPickerListModel(_socialNetwork.GetUserAvatarUriDelegate)
                {
                    Id = f.Id,
                    FirstName = f.FirstName,
                    LastName = f.LastName,
                    IsChecked = true
                })
                .ToArray();

            // The second item counts all app friends before filtering; with 5 friends of whom 2
            // are sendable, this returns 2 rows and 5.
            return new Tuple<FriendsPickerListModel[], int>(toArray, friends.Count);
        }

        protected override async Task OnAreadySentToAllFriends()
        {
            await this.CreateAndShowPopup(_loadingOverlayFactory, () => _uiFactory.CreateAndInitialize<AlreadySentPopup>());
        }

        protected override async Task<int> ProcessImpl(FriendsPickerListModel[] friends)
        {
            // The send is awaited first, so if it throws, no sent tracking or completion event is
            // recorded.
            await _giftManager.SendGift(GiftType, friends.Select(f => f.Id));

            // The tracked path includes Trigger only when ForTrigger is set.
            _analytics.TrackUI(ForTrigger ?
                $"/send-gift/trigger-{Trigger}/{GiftType}/sent/" :
                $"/send-gift/{GiftType}/sent/");

            if (ForTrigger)
            {
                _analytics.LogEvent(() => new TriggeredPopupActionSendGiftsCompletedEvent());
            }

            // The result is the number of friends in the selection passed in, not a count
            // confirmed by the server.
            return friends.Length;
        }

        protected override Task OnZeroFriends()
        {
            // Both empty cases log the same impression-fail event and then defer to the base
            // behaviour.
            _analytics.LogEvent(() => new TriggeredPopupSendGiftsImpressionFailEvent());
            return base.OnZeroFriends();
        }

        protected override Task OnNoFriendsToSent()
        {
            _analytics.LogEvent(() => new TriggeredPopupSendGiftsImpressionFailEvent());
            return base.OnNoFriendsToSent();
        }

        protected override void BeforePopupOpened()
        {
            if (ForTrigger)
            {
                // Stamps local time into the trigger settings when a triggered popup is about to
                // show, and logs a successful impression.
                _settings.SendGiftsLastTimestamp = DateTime.Now;
                _analytics.LogEvent(() => new TriggeredPopupSendGiftsImpressionSuccessEvent());
            }
        }

        protected override void OnPopupClosed()
        {
            if (ForTrigger)
            {
                _analytics.TrackUI($"/send-gift/trigger-{Trigger}/closed/");
                _analytics.LogEvent(() => new TriggeredPopupActionSendGiftsCancelEvent());
            }
        }
    }
}
