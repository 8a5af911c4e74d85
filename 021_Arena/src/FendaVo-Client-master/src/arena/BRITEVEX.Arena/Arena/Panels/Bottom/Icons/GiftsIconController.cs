/*
 * Keeps the gifts icon's badge counter up to date. The counter combines friend gifts, user
 * bonuses, mystery bonuses, promo codes and rewarded-video ads. On start it creates a bonus
 * poller, plus a gift poller when the login mode supports friend gifts, and begins a promo-code
 * refresh. It then subscribes to bonus, feature and event-bus notifications, and each of these
 * funnels through UpdateGiftsInfo into CoreGiftsAndBonusesUpdate and the view's UpdateGiftCounter.
 * A click opens the gift page through a command, and collected gifts or bonuses are subtracted
 * before the badge is redrawn. OnStop releases the pollers and subscriptions, and OnDispose
 * unhooks and disposes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core;
using Core.Events;
using Core.Ext;
using EventBus;
using EventBus.Extensions;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.PromoCode;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Analytics;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Extensions;
using SYDENOR.Common.Logging;
using SYDENOR.Common.View;
using SYDENOR.Common.Utils.Polling;
using SM.APIClient.ResponseContainer;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Contracts.Session;
using BRITEVEX.MysteryGift.API.Model;
using BRITEVEX.MysteryGift.API.Service;
using SM.Mobile.Shared.Experiments;
using SM.Segmentation.API;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.PromoCodes.API.Dto;
using BRITEVEX.PromoCodes.API.Model;
using BRITEVEX.Shared;
using BRITEVEX.UserBonuses.API;
using BRITEVEX.UserBonuses.API.Model;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using SM.Segmentation;
using SocialNetwork.Permissions;
using Autofac;
using BRITEVEX.Shared.Experiments;
using BRITEVEX.Shared.Settings.Gifts;
using BRITEVEX.Shared.Experiments.CustomerExperience.Features.WinMoreBonus;
using BRITEVEX.UserBonuses.API.Model.UserBonuses;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    using IControllerFactory = BRITEVEX.AutofacExtensions.Factories.IControllerFactory;
    using PromoCodeModel = BRITEVEX.Shared.PromoCode.PromoCodeModel;
    public class GiftsIconController : BottomIconControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("GiftsIconController");

        private readonly IPermissionsManager _permissionsManager;
        private readonly IGiftApi _giftApi;
        private readonly IPollingService _pollingService;
        private readonly SessionEventAggregator _eventAggregator;
        private readonly ICommandFactory _commandFactory;
        private readonly RenvatraAnalytics _analytics;
        private readonly IUserBonusService _userBonusService;
        private readonly Lazy<IPromoCodeService> _promoCodeService;
        private readonly IControllerFactory _controllerFactory;
        private readonly IUIFactory _uiFactory;
        private readonly DynamicConfig.IDynamicConfig _dynamicConfig;
        private readonly IEventBusSubscriber _eventBusSubscriber;
        /// <summary>
        /// A bonus counts as special when its type is outside this set. For example, FreeSpin and
        /// StandardCashback bonuses are not special, while a bonus of any other type adds one to
        /// the special count.
        /// </summary>
        private readonly ICollection<BonusTypeId> _nonSpecialBonusTypes;
        /// <summary>
        /// Event-bus subscriptions made in OnStart, all disposed together in OnStop.
        /// </summary>
        private readonly ICollection<IDisposable> _eventSubscriptions = new List<IDisposable>();
        private readonly CashbackOnGiftIndicationComponent _cashbackOnGiftIndicationComponent;
        private readonly IFeatureProvider _featureProvider;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly IMysteryGiftBonusService _mysteryGiftBonusService;
        private readonly GcpSettings _gcpSettings;

        private GiftIconView _giftIconView;
        /// <summary>
        /// Null when the login mode lacks friend gifts. UpdateGiftsInfo checks for null, and
        /// OnGiftsCollected reads it only after confirming SupportsFriendGifts.
        /// </summary>
        private IPollingTask<Coupon[]> _giftPoller;
        private IPollingTask<Unit> _bonusPoller;
        private Task _refreshPromoCodeTask;
        private RewardedVideosGiftIconController _rewardedVideosController;

        /// <summary>
        /// Static, so it counts constructions across all instances. The analytics events report "1"
        /// only while exactly one controller has been constructed, and "0" afterwards.
        /// </summary>
        private static int _runCount;

        public GiftsIconController(
            IPermissionsManager permissionsManager,
            IGiftApi giftApi,
            IPollingService pollingService,
            SessionEventAggregator eventAggregator,
            ICommandFactory commandFactory,
            RenvatraAnalytics analytics,
            IUserBonusService userBonusService,
            Lazy<IPromoCodeService> promoCodeService,
            IControllerFactory controllerFactory,
            IUIFactory uiFactory,
            DynamicConfig.IDynamicConfig dynamicConfig,
            IEventBusSubscriber eventBusSubscriber,
            CashbackOnGiftIndicationComponent cashbackOnGiftIndicationComponent,
            IFeatureProvider featureProvider,
            ILoginModeProvider loginModeProvider,
            IMysteryGiftBonusService mysteryGiftBonusService,
            GcpSettings gcpSettings
        ) : base(FeatureIcon.Gifts, analytics)
        {
            _permissionsManager = permissionsManager;
            _giftApi = giftApi;
            _pollingService = pollingService;
            _eventAggregator = eventAggregator;
            _commandFactory = commandFactory;
            _analytics = analytics;
            _userBonusService = userBonusService;
            _promoCodeService = promoCodeService;
            _controllerFactory = controllerFactory;
            _uiFactory = uiFactory;
            _dynamicConfig = dynamicConfig;
            _eventBusSubscriber = eventBusSubscriber;
            _cashbackOnGiftIndicationComponent = cashbackOnGiftIndicationComponent;
            _featureProvider = featureProvider;
            _loginModeProvider = loginModeProvider;
            _mysteryGiftBonusService = mysteryGiftBonusService;
            _gcpSettings = gcpSettings;
            _nonSpecialBonusTypes = new HashSet<BonusTypeId>
            {
                BonusTypeId.ReelRespin, BonusTypeId.FreeSpin, BonusTypeId.WheelSpin, BonusTypeId.LikeGeneric, BonusTypeId.StandardCashback
            };

            _runCount++;
        }

        protected override void OnInitialize()
        {
            _giftIconView = _uiFactory.CreateAndInitialize<GiftIconView>();

            _giftIconView.GiftsButtonClicked += OnGiftsButtonClicked;
            _giftIconView.GiftsCountUpdated += OnGiftsCountUpdated;
            _cashbackOnGiftIndicationComponent.Initialize(_giftIconView);
        }

        protected override void OnStart()
        {
            // Both delays are whole seconds read from dynamic config and turned into polling
            // intervals with TimeSpan.FromSeconds.
            var bonusDelay = _dynamicConfig.Get<int>("network:check_bonus_delay_sec");
            var giftDelay = _dynamicConfig.Get<int>("network:check_friends_gifts_delay_sec");
            if (_loginModeProvider.Current.SupportsFriendGifts)
            {
                Log.Info("Setup poller for gifts");
                _giftPoller = _pollingService.CreatePollingTask(TimeSpan.FromSeconds(giftDelay), CheckGifts);
            }

            Log.Info("Setup poller for bonuses");
            _bonusPoller = _pollingService.CreatePollingTask(TimeSpan.FromSeconds(bonusDelay), CheckBonuses);
            // Every completed bonus poll triggers a full recount of the badge.
            _bonusPoller.DataUpdated += OnBonusesUpdated;

            // Started without awaiting and kept, so UpdateGiftsInfo can await the same refresh and
            // restart it if it faulted.
            _refreshPromoCodeTask = _promoCodeService.Value.RefreshPromoCodes();

            // Tied to StopToken, so the GiftsCollected subscription ends when the controller
            // stops.
            _eventAggregator.GiftsCollected.SubscribeWithCancellation(OnGiftsCollected, StopToken);
            DispatchFeatureAvailable(this, _giftIconView.IconNode);

            AddPromotionController();

            AddRewardedVideosController();
            
            // Both handlers are removed again in OnStop.
            _featureProvider.FeatureUpdated += OnFeatureUpdated;
            _userBonusService.OnBonusesChanged += UpdateGiftsCount;

            _eventSubscriptions.Add(_eventBusSubscriber.SubscribeSimple("SM.Arena:Gifts", "UpdateGiftCount", UpdateGiftsCount));
            _eventSubscriptions.Add(_eventBusSubscriber.SubscribeSimple("ChoosePromo", "ChoosePromoVoted", OnChooseYourPromoVoted));
            _eventSubscriptions.Add(_eventBusSubscriber.SubscribeSimple("SM.RewardedVideos", "RewardedVideosAdsUpdated", UpdateGiftsCount));
        }

        private void OnGiftsCountUpdated()
        {   
            // The handler unsubscribes itself first, so the icon-ready analytics event is sent
            // once per view.
            _giftIconView.GiftsCountUpdated -= OnGiftsCountUpdated;
            _analytics.LogEvent(Analytics.EventStreaming.Events.ES.GcpIconReadyEvent(_giftIconView.GiftsCount.ToString(), _runCount == 1 ? "1" : "0"));
        }

        private void OnFeatureUpdated()
        {
            // Feature changes recompute the badge the same way bonus updates do.
            OnBonusesUpdated();
        }

        protected override void OnStop()
        {
            // The gift poller may never have been created.
            _giftPoller.DisposeIfNotNull();
            if (_bonusPoller != null)
            {
                _bonusPoller.DataUpdated -= OnBonusesUpdated;
                _bonusPoller.Dispose();
            }
            
            _userBonusService.OnBonusesChanged -= UpdateGiftsCount;

            _pollingService.Dispose();
            _eventSubscriptions.DisposeAll();

            _featureProvider.FeatureUpdated -= OnFeatureUpdated;
        }

        protected override void OnDispose()
        {
            if (_giftIconView != null)
            {
                _giftIconView.GiftsButtonClicked -= OnGiftsButtonClicked;
                _giftIconView.GiftsCountUpdated -= OnGiftsCountUpdated;
                _giftIconView.Dispose();
            }
        }

        private void AddPromotionController()
        {
            var layoutController = _controllerFactory.CreateEx<GiftPromotionController>().Build();
            // The view and a fresh promotions state go into PropertyHolder before the promotion
            // controller is added as a child.
            PropertyHolder.Set<IBottomPanelGiftPromotionsView>(_giftIconView);
            PropertyHolder.Set(new BottomPanelPromotionsState());
            AddController(layoutController);
        }

        private void AddRewardedVideosController()
        {
            // The null check stops a second rewarded-videos controller from being created. None is
            // created when the segment feature is off, and later code reads a video count only
            // when the controller exists.
            if (_featureProvider.IsSegmentIdEnabled(GameFeature.RewardedVideosGamePage) && _rewardedVideosController == null)
            {
                _rewardedVideosController = _controllerFactory.CreateEx<RewardedVideosGiftIconController>().Build().WithView(_giftIconView);
                AddController(_rewardedVideosController);
            }
        }

        /// <summary>
        /// Async void wrapper, so the parameterless recount can serve as an event and bus handler.
        /// </summary>
        private async void UpdateGiftsCount()
        {
            await UpdateGiftsInfo();
        }

        private async Task UpdateGiftsInfo()
        {
            Log.Info("UpdateGiftsInfo");
            try
            {
                // Stays null without a gift poller. CoreGiftsAndBonusesUpdate then counts zero
                // gifts.
                Coupon[] gifts = null;
                if (_giftPoller != null)
                {
                    gifts = await _giftPoller.GetData(default);
                }

                List<UserBonus> bonuses = null;
                if (_bonusPoller != null)
                { 
                    // The poll result is the placeholder Unit. Awaiting it only makes sure the
                    // user bonus service has refreshed before its cached bonuses are read.
                    await _bonusPoller.GetData();
                    bonuses = _userBonusService.GetBonuses(_gcpSettings.SupportedBonusTypes).ToList();
                }

                // A faulted refresh is started again. A task that already completed returns at
                // once when awaited.
                if (_refreshPromoCodeTask.IsFaulted)
                    _refreshPromoCodeTask = _promoCodeService.Value.RefreshPromoCodes();
                await _refreshPromoCodeTask;
                var promoCodes = _promoCodeService.Value.GetAvailablePromoCodes();
                // CoreGiftsAndBonusesUpdate is async void, so this method goes on to the cashback
                // check without waiting for the counter to be drawn. The called method catches its
                // own failures.
                CoreGiftsAndBonusesUpdate(gifts, bonuses, promoCodes);
                
                _cashbackOnGiftIndicationComponent.CheckBonusIndications(bonuses?.ToArray());
            }
            catch (AppException e)
            {
                Log.Warn(LogCategory.Feature, "Failed to update gifts, user bonuses or promo codes", e);
            }
        }

        private async void OnBonusesUpdated()
        {
            await UpdateGiftsInfo();
        }

        private async Task<Coupon[]> CheckGifts(CancellationToken arg)
        {   
            Log.Debug(LogCategory.Feature | LogCategory.Api, "Retrieving gifts...");
            // Keeps only the coupons that CouponGroupKind.IsCouponSupported accepts.
            return (await _giftApi.GetGifts()).Data.Where(CouponGroupKind.IsCouponSupported).ToArray();
        }

        /// <summary>
        /// Refreshes the bonus service's state. Unit is returned only because the polling task
        /// needs a result type.
        /// </summary>
        private async Task<Unit> CheckBonuses(CancellationToken token)
        {
            Log.Info("Check bonuses");
            await _userBonusService.Refresh();
            return Unit.Nothing;
        }

        private List<PromoCodeModel> GetPromoCodes()
        {
            return _promoCodeService.Value.GetAvailablePromoCodes();
        }

        /// <summary>
        /// Builds the five badge values. Gifts count only if the login mode needs no permissions or
        /// the FriendList permission is granted; for example, 3 gifts with permission denied give
        /// 0. Mystery bonuses are added to the bonus count, so 4 user bonuses and 2 mystery bonuses
        /// show as 6. The count of special bonuses is passed separately.
        /// </summary>
        private async void CoreGiftsAndBonusesUpdate(IReadOnlyCollection<Coupon> gifts, ICollection<UserBonus> bonuses, ICollection<PromoCodeModel> promoCodes)
        {
            var giftsCount = 0;
            try
            {
                if (gifts != null)
                {
                    if (_loginModeProvider.Current.RequiresPermissions)
                    {
                        if (await _permissionsManager.HasPermissionAsync(Permission.FriendList))
                        {
                            giftsCount += gifts.Count;
                        }
                    }
                    else
                    {
                        Log.Info(LogCategory.Social | LogCategory.Feature, "Friend permissions are not supported by current login mode.");
                        giftsCount += gifts.Count;
                    }
                }

                var bonusesCount = bonuses?.Count ?? 0;
                var specialBonusesCount = bonuses.Count(bonus => _nonSpecialBonusTypes.All(nonSpecialType => nonSpecialType != bonus.BonusType));

                var videoAdCount = 0;
                if (_rewardedVideosController != null)
                {
                    // SetVideoAdIndication supplies the rewarded-video count.
                    videoAdCount = await _rewardedVideosController.SetVideoAdIndication();
                }

                var mysteryBonuses = await GetMysteryBonuses();
                // Checked after the last await, before the view is touched, since the controller
                // may have stopped meanwhile.
                if (IsControllerAlive == false)
                    return;

                _giftIconView.UpdateGiftCounter(giftsCount, bonusesCount + mysteryBonuses.Count, specialBonusesCount, promoCodes.Count, videoAdCount);
            }
            catch (AppException e)
            {
                Log.Warn(LogCategory.Feature, "Failed to update gift counter badge", e);
            }
        }

        /// <summary>
        /// Async void: it waits for the gift page command's result. After a collection it refetches
        /// gifts and bonuses, but only when friend gifts are supported. An OpenFreeSpins result is
        /// passed up as a bubbling CollectFreeSpinsEvent with its amount.
        /// </summary>
        protected override async void DoIconAction()
        {
            var result = await _commandFactory.Get<OpenGiftPageCommand>().Execute(this, GiftPopupTabs.None);
            if (result.Result == OpenGiftPageCommand.Result.GiftsCollected)
            {
                if (_loginModeProvider.Current.SupportsFriendGifts == false)
                {
                    Log.Info(LogCategory.Social | LogCategory.Feature, "Friend gifts are not supported by current login mode.");
                    return;
                }
                try
                {
                    // Both fetches start before either is awaited, so they run at the same time.
                    var giftsTask = CheckGifts(StopToken);
                    var bonusesTask = CheckBonuses(StopToken);

                    var gifts = await giftsTask;
                    await bonusesTask;
                    var bonuses = _userBonusService.GetBonuses(_gcpSettings.SupportedBonusTypes).ToList();
                    var promotionCodes = GetPromoCodes();
                    CoreGiftsAndBonusesUpdate(gifts, bonuses, promotionCodes);
                    // The cashback indication is rechecked with the same bonus list used for the
                    // counter.
                    _cashbackOnGiftIndicationComponent.CheckBonusIndications(bonuses?.ToArray());
                }
                catch (AppException e)
                {
                    Log.Warn(LogCategory.Feature | LogCategory.Api, "Failed to update gifts", e);
                }
            }

            if (result.Result == OpenGiftPageCommand.Result.OpenFreeSpins)
            {   
                DispatchBubblingEvent(new CollectFreeSpinsEvent(result.FreeSpinsAmount));
            }
        }

        private void OnGiftsButtonClicked()
        {
            // OnIconClick runs before the two analytics events. The second event carries the
            // current badge count and the first-instance flag.
            OnIconClick();
            _analytics.LogEvent(Analytics.EventStreaming.Events.ES.Event("LOBBY_GIFTS_BUTTON_CLICK"));
            _analytics.LogEvent(Analytics.EventStreaming.Events.ES.GcpIconClickedEvent(_giftIconView.GiftsCount.ToString(), _runCount == 1 ? "1" : "0"));
        }

        /// <summary>
        /// Redraws the badge right after a collection, subtracting the coupons just collected so no
        /// fresh poll is needed. Bonuses are counted first. In modes without friend gifts, the
        /// badge is drawn with zero gifts and the method ends. Otherwise polled gifts whose token
        /// matches a collected non-bonus coupon are excluded before the second redraw.
        /// </summary>
        private async void OnGiftsCollected(GiftModel[] coupons)
        {
            var notCollectedBonusesCount = 0;
            var specialBonusesCount = 0;
            var promoCodes = GetPromoCodes();

            int videoAdCount;
            try
            {
                await _bonusPoller.GetData();
                var bonuses = _userBonusService.GetBonuses(_gcpSettings.SupportedBonusTypes).ToList();

                // Removes each bonus whose BonusId equals the string form of a collected UserBonus
                // coupon's Id. For example, collecting coupon 42 removes the bonus with BonusId
                // "42".
                bonuses.RemoveAll(b => coupons.Where(c => c.Type == CouponKind.UserBonus).Select(c => c.Id.ToString()).Contains(b.BonusId));

                specialBonusesCount = bonuses.Count(bonus => _nonSpecialBonusTypes.All(nonSpecialType => nonSpecialType != bonus.BonusType));
                notCollectedBonusesCount = bonuses.Count;

                videoAdCount = 0;
                if (_rewardedVideosController != null)
                {
                    videoAdCount = await _rewardedVideosController.GetVideoAdsAmount();
                }

                var mysteryBonuses = await GetMysteryBonuses();
                if (IsControllerAlive == false)
                    return;

                // In modes without friend gifts, the badge is redrawn only here, inside the first
                // try.
                if (_loginModeProvider.Current.SupportsFriendGifts == false)
                {
                    Log.Info(LogCategory.Social | LogCategory.Feature, "Friend gifts are not supported by current login mode.");
                    _giftIconView.UpdateGiftCounter(0, notCollectedBonusesCount + mysteryBonuses.Count, specialBonusesCount, promoCodes.Count, videoAdCount);
                    _cashbackOnGiftIndicationComponent.CheckBonusIndications(bonuses?.ToArray());
                }
            }
            catch (AppException e)
            {
                Log.Warn(LogCategory.Feature, "Failed to update user bonuses", e);
            }

            // Checked again after the catch, so the gift part is skipped even when the bonus block
            // threw.
            if (_loginModeProvider.Current.SupportsFriendGifts == false)
            {
                Log.Info(LogCategory.Social | LogCategory.Feature, "Friend gifts are not supported by current login mode.");
                return;
            }

            try
            {
                videoAdCount = 0;
                var gifts = await _giftPoller.GetData(default);
                if (gifts != null)
                {
                    // Counts the polled gifts not matched by token to any collected non-bonus
                    // coupon. For example, 5 polled gifts with 2 matching collected tokens give 3.
                    var notCollectedGifts = gifts.Count(g => coupons.Any(c => c.Type != CouponKind.UserBonus && c.Token == g.token) == false);

                    var permissionsGranted = true;
                    if (_loginModeProvider.Current.RequiresPermissions)
                    {
                        permissionsGranted = await _permissionsManager.HasPermissionAsync(Permission.FriendList);
                    }

                    // The gift figure becomes zero when the FriendList permission is required and
                    // not granted.
                    videoAdCount = permissionsGranted ? notCollectedGifts : 0;
                }

                var rewardedVideosAmount = 0;
                if (_rewardedVideosController != null)
                {
                    rewardedVideosAmount = await _rewardedVideosController.GetVideoAdsAmount();
                }

                var mysteryBonuses = await GetMysteryBonuses();
                if (IsControllerAlive == false)
                    return;

                // The bonus and special counts come from the first try. If that block threw, both
                // stay zero here.
                _giftIconView.UpdateGiftCounter(videoAdCount, notCollectedBonusesCount + mysteryBonuses.Count, specialBonusesCount, promoCodes.Count, rewardedVideosAmount);
            }
            catch (AppException e)
            {
                Log.Warn(LogCategory.Feature, "Unable to update gift counter badge. Possible reason: internet connection lost.", e);
            }
        }

        private async void OnChooseYourPromoVoted()
        {
            // The promo refresh is awaited directly, because UpdateGiftsInfo restarts the stored
            // refresh only when it faulted.
            await _promoCodeService.Value.RefreshPromoCodes();
            await UpdateGiftsInfo();
        }

        private Task<List<MysteryGiftBonusModel>> GetMysteryBonuses()
        {
            return _mysteryGiftBonusService.GetAvailableBonuses();
        }
    }
}
