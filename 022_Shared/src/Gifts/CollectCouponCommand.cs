/*
 * Collects a gift coupon by its token from the server, then shows the matching popup and reports
 * the outcome. Execute locks the controller's view context and covers it with an invisible
 * overlay. It then runs the gift manager's collect request wrapped in strategies that retry when
 * there is no connection, turn certain server error codes into popups and results, and store the
 * code in _errorCode. After analytics read that field, a gain with spins returns a free-spins
 * result. A gain with coins shows either the loyalty-rewards popup or a plain coins popup. Both
 * kinds of gain publish the gift on the event aggregator.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Gifts;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Gifts.Facade;
using BRITEVEX.Shared.Gifts.Model;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Shared.TotalRewardsSocial.UI;
using XLog;
using XLog.Targets;
using InvisibleOverlayFactory = BRITEVEX.CommonViews.Overlays.InvisibleOverlayFactory;
using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;
using ViewContext = SYDENOR.Common.UI.ViewContext;

namespace BRITEVEX.Shared
{
    public class CollectCouponCommand : CommandBase
    {
        /// <summary>
        /// Several names share one underlying value: Success, CouponForFreeSpins and FreeSpins
        /// equal FinishFreeSpins, and CouponForCoins equals Collected. Comparisons cannot tell
        /// these aliases apart, and a switch may list only one name per value.
        /// </summary>
        public enum Result
        {
            DidNothing,
            Collected,
            FinishFreeSpins,
            CouponExpired,
            AlreadyCollected,
            Success = FinishFreeSpins,
            CouponForFreeSpins = FinishFreeSpins,
            CouponForCoins = Collected,
            // value chosen
            CouponForChallenges = 5,
            // value chosen
            FreeSpins = FinishFreeSpins,
            Gems = 6
        }

        /// <summary>
        /// FreeSpinsAmount is filled only on the free-spins path, and this command leaves
        /// SecondCurrencyAmount at 0.
        /// </summary>
        public class CollectCouponResult
        {
            public Result Result;
            public int FreeSpinsAmount;
            public double SecondCurrencyAmount;
        }

        private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("CollectCouponCommand");
        private readonly SessionEventAggregator _eventAggregator;
        private readonly GameSession _gameSession;
        private readonly LoyaltyService _loyaltyService;
        private readonly UIFactory _uiFactory;
        private readonly IOverlayFactory _overlayFactory;
        private readonly InvisibleOverlayFactory _invisibleOverlayFactory;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly GiftManager _giftManager;
        private readonly RenvatraAnalytics _analytics;
        private readonly BalanceUpdater _balanceUpdater;
        private readonly GamerSettings _gamerSettings;
        /// <summary>
        /// Written by the error predicates while the collect request runs, and read afterwards by
        /// the analytics calls, which treat 0 as success.
        /// </summary>
        private long _errorCode;

        public CollectCouponCommand(SessionEventAggregator eventAggregator,
                                    GameSession gameSession,
                                    LoyaltyService loyaltyService,
                                    UIFactory uiFactory, 
                                    IOverlayFactory overlayFactory,
                                    InvisibleOverlayFactory invisibleOverlayFactory, 
                                    ExecutionStrategies executionStrategies, 
                                    GiftManager giftManager, 
                                    RenvatraAnalytics analytics,
                                    GamerSettings gamerSettings,
                                    BalanceUpdater balanceUpdater)
        {
            _eventAggregator = eventAggregator;
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _uiFactory = uiFactory;
            _overlayFactory = overlayFactory;
            _invisibleOverlayFactory = invisibleOverlayFactory;
            _executionStrategies = executionStrategies;
            _giftManager = giftManager;
            _analytics = analytics;
            _balanceUpdater = balanceUpdater;
            _gamerSettings = gamerSettings;
        }

        /// <summary>
        /// The cast throws InvalidCastException for a controller that implements the interface but
        /// does not derive from ControllerBase.
        /// </summary>
        public Task<CollectCouponResult> Execute(IControllerBase controller, string couponToken)
        {
            return Execute((ControllerBase)controller, couponToken);
        }

        public async Task<CollectCouponResult> Execute(ControllerBase controller, string couponToken)
        {
            // The lock and the invisible overlay stay held through every popup this method shows.
            // Both are released by the using blocks on any return or exception.
            using (var lockedContext = await controller.ViewContext.Lock())
            using (_invisibleOverlayFactory.Show(lockedContext))
            {
                // Stays DidNothing unless an error handler below replaces it. It is returned only
                // when no gain arrives.
                var result = Result.DidNothing;
                // Held as a factory so the retry strategy can issue the request again instead of
                // reusing one task.
                Func<Task<Tuple<GainResponse, CouponData<CouponLight>>>> getCouponTask = () => _giftManager.CollectGift(couponToken);
                // Three exception filters match ApiResponseException by its ErrorCode. The first
                // sets AlreadyCollected and shows that popup. The second sets CouponExpired and
                // shows the expiry popup. The third's predicate only stores the code and returns
                // false. Recoverable exceptions get a generic gift-could-not-be-collected popup.
                var couponResponse = await Exec.AsyncBlock(getCouponTask)
                .With((func) => _executionStrategies.RetryIfNoInternetWithPopup(func,
                                                                                 lockedContext,
                                                                                 null,
                                                                                 controller.StopToken))
                .With((func) => _executionStrategies.ExecuteOnException<ApiResponseException, Tuple<GainResponse, CouponData<CouponLight>>>(func, async () =>
                    {
                        result = Result.AlreadyCollected;
                        await ShowAlreadyCollectedPopup(controller, lockedContext);
                    }, ex => IsCouponAlreadyCollected(ex.ErrorCode)))
                .With((func) => _executionStrategies.ExecuteOnException<ApiResponseException, Tuple<GainResponse, CouponData<CouponLight>>>(func, async () =>
                    {
                        result = Result.CouponExpired;
                        await ShowCouponExpired(controller, lockedContext);
                    }, ex => IsCouponExpired(ex.ErrorCode)))
                .With((func) => _executionStrategies.ExecuteOnException<ApiResponseException, Tuple<GainResponse, CouponData<CouponLight>>>(
                    func,
                    () => TaskUtils.CompletedTask,
                    ex => SaveErrorCode(ex.ErrorCode)))
                .With((func) => _executionStrategies.ShowErrorPopupOnRecoverableException<Tuple<GainResponse, CouponData<CouponLight>>>(func,
                                                                                                                                        lockedContext,
                                                                                                                                        null,
                                                                                                                                        new PopupTextDescriptor(AppResources.Popups_title_SorryEMark, AppResources.Popups_line_GiftCouldNotBeCollected, AppResources.Popups_btnName_Ok)))
                .Build();

                // For example, an expired coupon leaves _errorCode nonzero and tracks
                // "/collect_coupon/failed/". A clean collect keeps it 0 and tracks
                // "/collect_coupon/success/".
                _analytics.TrackUI(string.Format("/collect_coupon/{0}/", 0L == _errorCode ? "success" : "failed"));
                // The event is built through a lambda that reads _errorCode when invoked.
                _analytics.LogEvent(() => new CouponCollectionEvent(couponToken, _errorCode));

                // When no gain arrives, the command returns whatever the handlers set, such as
                // AlreadyCollected after that popup was shown.
                if (couponResponse == null || couponResponse.Item1 == null)
                {
                    return new CollectCouponResult { Result = result };
                }

                var gain = couponResponse.Item1;
                // The gift type comes from the server's numeric field, cast directly to CouponType
                // without a range check.
                var gift = new GiftModel(couponToken, (CouponType)gain.game_gift_type, 0);

                // A gain with neither positive coins nor positive spins skips this block and ends
                // at the warning below.
                if (gain.reward > 0 || gain.spin_amount > 0)
                {
                    // This count rises for both spin and coin gains.
                    _gamerSettings.CollectedFacebookCoupons.Value++;

                    // Spins win: a gain carrying both spins and coins returns FinishFreeSpins
                    // here, with no coins popup or balance update.
                    if (gain.spin_amount > 0)
                    {
                        _eventAggregator.GiftsCollected.OnNext(new[] { gift });
                        return new CollectCouponResult { Result = Result.FinishFreeSpins, FreeSpinsAmount = gain.spin_amount };
                    }

                    // A missing tier multiplier is passed as 0.0. A false result means the rewards
                    // popup was not shown, so the plain popup is used instead.
                    var trsResult = await ShowTotalRewardsCoinsCollectedPopup(gain.balance, gain.reward, gain.tier_multiplier ?? 0.0, controller, lockedContext);

                    if (!trsResult)
                    {
                        // Stays null when the loyalty service returns no tier, and the popup
                        // receives that null status.
                        var status = (string)null;
                        var tier = _loyaltyService.GetTier();

                        if (tier != null)
                        {
                            status = tier.tierName;
                        }
                        
                        Func<Popup<Unit>> popupFactory = () =>
                        {
                            var popup = _uiFactory.CreateAndInitialize<CoinsCollectedPopup>();
                            popup.WithAmountAndStatusMultiplier(gain.reward, status, gain.tier_multiplier ?? 0.0);
                            // The balance update is deferred to the popup, which runs it over its
                            // own animation duration.
                            popup.RunUpdateBalance = () => _balanceUpdater.UpdateBalance(gain.balance, popup.BalanceAnimDuration);
                            return popup;
                        };

                        var message = await controller.CreateAndShowPopup(_overlayFactory,
                                                                          popupFactory,
                                                                          lockedContext,
                                                                          new ViewContext.NullShowingBeahaviour());
                    }

                    // Published only after the awaited popup step, so subscribers see the gift
                    // after the user-facing flow.
                    _eventAggregator.GiftsCollected.OnNext(new[] { gift });
                    return new CollectCouponResult { Result = Result.Collected };
                }

                // Reached when the server returns a gain with no positive reward or spins. The log
                // includes the raw numeric type.
                Log.Warn(LogCategory.Feature | LogCategory.Api, "Unknown gift type recieved: " + gain.game_gift_type);
                return new CollectCouponResult { Result = Result.DidNothing };
            }
        }

        /// <summary>
        /// Stores the code only on a match, so a non-matching exception leaves _errorCode for the
        /// later predicates to set.
        /// </summary>
        private bool IsCouponAlreadyCollected(long errorCode)
        {
            var result = ServerErrorRegistry.IsCouponAlreadyCollectedError(errorCode);
            if (result)
                _errorCode = errorCode;
            return result;
        }

        private bool IsCouponExpired(long errorCode)
        {
            var result = ServerErrorRegistry.IsCouponExpired(errorCode);
            if (result)
                _errorCode = errorCode;
            return result;
        }

        /// <summary>
        /// Always returns false, so the call exists only for its side effect of recording every
        /// error code that reaches it.
        /// </summary>
        private bool SaveErrorCode(long errorCode)
        {
            _errorCode = errorCode;
            return false;
        }

        /// <summary>
        /// Uses the shared overlay factory and the context already locked by Execute.
        /// </summary>
        private async Task ShowCouponExpired(ControllerBase controller, IViewContext viewContext)
        {
            await controller.CreateAndShowPopup(_overlayFactory, CreateCouponExpiredPopup, viewContext);
        }

        /// <summary>
        /// A one-button info popup with the sorry title and the gift-expired line.
        /// </summary>
        private Popup<Unit> CreateCouponExpiredPopup()
        {
            return _uiFactory.CreateAndInitialize<GenericInfoPopup>()
                             .WithOneButton(AppResources.Popups_btnName_Ok,
                                            AppResources.Popups_title_SorryEMark,
                                            AppResources.Popups_line_GiftAlreadyExpired);
        }

        private async Task ShowAlreadyCollectedPopup(ControllerBase controller, IViewContext viewContext)
        {
            await controller.CreateAndShowPopup(_overlayFactory, CreateAlreadyCollectedPopup, viewContext);
        }

        private Popup<Unit> CreateAlreadyCollectedPopup()
        {
            return _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>();
        }

        /// <summary>
        /// Read unguarded at the start of ShowTotalRewardsCoinsCollectedPopup, so it must be
        /// assigned before any coins gain arrives.
        /// </summary>
        public TrsService TrsService { get; set; }

        /// <summary>
        /// Returns true only when the rewards service is enabled and neither it nor the loyalty
        /// service is in maintenance. The caller falls back to its plain popup on false.
        /// </summary>
        public async Task<bool> ShowTotalRewardsCoinsCollectedPopup(double balance, double coins, double multiplier, ControllerBase controller, IViewContext viewContext)
        {
            Func<Popup<Unit>> popupFactory = null;

            if (TrsService.Enabled && !_loyaltyService.IsMaintenance && !TrsService.IsMaintenance)
            {
                // Shows the pre-gain balance first. For example, balance 1500 and coins 500 set
                // 1000, and the popup later animates the display to 1500.
                _balanceUpdater.UpdateBalance(balance - coins);

                popupFactory = () =>
                {
                    var popup = _uiFactory.CreateAndInitialize<CoinsCollectedTRSPopup>();
                    popup.WithAmountAndStatusMultiplier(coins, _loyaltyService.SocialStatus, multiplier);
                    popup.RunUpdateBalance = () => _balanceUpdater.UpdateBalance(balance, popup.BalanceAnimDuration);

                    return popup;
                };

                // Unlike the plain popup, this one uses the invisible overlay factory rather than
                // the standard overlay.
                var message = await controller.CreateAndShowPopup(_invisibleOverlayFactory,
                                                                  popupFactory,
                                                                  viewContext,
                                                                  new ViewContext.NullShowingBeahaviour());

                return true;
            }

            return false;
        }
    }
}
