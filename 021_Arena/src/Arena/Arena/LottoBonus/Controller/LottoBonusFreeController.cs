/*
 * Runs the free lotto bonus screen: it loads the screen's resources, shows the balls, gets a spin
 * result, plays the shuffle animation, shows the win result, then collects the bonus and completes
 * with a LottoBonusResult. UseTimeBonusesService picks one of two start paths. With it, the screen
 * is filled from time-bonus settings and the spin request waits for the shuffle click. Without it,
 * the spin is made first and its response fills the screen. Both paths keep the response in
 * _lottoBonusSpinResult, which SelectedIndex, the win data and the final result read, and either
 * result button leads to Finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Linq.Extras;
using SYDENOR.Common.Controllers;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Net;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.LottoBonus.Animation;
using BRITEVEX.Arena.Arena.LottoBonus.Model;
using BRITEVEX.Arena.Arena.LottoBonus.Models;
using BRITEVEX.Arena.Arena.LottoBonus.View;
using BRITEVEX.Arena.Model;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.Settings.GameSettings;
using BRITEVEX.Contracts.SocialNetwork;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;
using BRITEVEX.Trs.API.Settings;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using SM.Segmentation.API;
using BRITEVEX.Sharing.API;
using BRITEVEX.Sharing.API.Command;
using BRITEVEX.Shared.Gifts.View;
using BRITEVEX.TimeBonuses.API.Model;
using BRITEVEX.TimeBonuses.API.Model.LottoBonus.Settings;
using BRITEVEX.TimeBonuses.API.Model.SpecialBonus.Settings;
using BRITEVEX.TimeBonuses.API.Service;
using BRITEVEX.UserBonuses.API;
using XLog;
using BRITEVEX.RegistrationReminders.API.Model;

namespace BRITEVEX.Arena.Arena.LottoBonus.Controller
{
    /// <summary>
    /// Free variant of the lotto bonus, built on LottoBonusControllerBase with LottoBonusFreeScreen
    /// as its screen; failures during start, spin and collect end with
    /// Complete(LottoBonusResult.Nothing).
    /// </summary>
    public class LottoBonusFreeController : LottoBonusControllerBase<LottoBonusFreeScreen>
    {
        /// <summary>
        /// When true, Finish stops the screen from fading out during the coin animation, skips the
        /// allow-notifications check, and plays a LottoFadeAnimator fade-in before closing.
        /// </summary>
        public bool IsLottoPremiumEnabled;

        /// <summary>
        /// QUICK_BONUS is also the type whose settings OnShowStartAnimation requests from the
        /// time-bonus service.
        /// </summary>
        protected override BonusTypeId BonusType => BonusTypeId.QUICK_BONUS;

        private static readonly Logger Log = LogManager.Default.GetLogger("LottoBonusFreeController");

        private readonly ISocialNetworkProfileProvider _socialNetworkProfileProvider;

        /// <summary>
        /// Latest spin or restore response; it is null until GetSpinBonusGameResult has run, and
        /// SelectedIndex, GetWinResultData and Finish all read it.
        /// </summary>
        private SpinLottoBonusResponse _lottoBonusSpinResult;

        private readonly GenericCommandProxy _commandProxy;

        private readonly ITimeBonusesService _timeBonusesService;
        /// <summary>
        /// Winning ball index: the first entry of selectedIndexes, or selectedIndex when that list
        /// is null. It needs both the response and multipliersBonusInfo to be non-null, which
        /// GetSpinBonusGameResult checks before it uses this value.
        /// </summary>
        private int SelectedIndex => _lottoBonusSpinResult.multipliersBonusInfo.selectedIndexes?.FirstOrDefault()
                                     ?? _lottoBonusSpinResult.multipliersBonusInfo.selectedIndex;

        public LottoBonusFreeController(
            IUIFactory uiFactory, 
            IOverlayFactory overlayFactory, 
            ILottoBonusApi lottoBonusApi,
            IExecutionStrategies executionStrategies,
            GameSession gameSession,
            LottoBonusSettings lottoBonusSettings,
            RenvatraAnalytics renvatraAnalytics,
            ICommandFactory commandFactory,
            IAllowNotificationsTrigger allowNotificationsTrigger,
            IBalanceUpdater balanceUpdater,
            Evtero.Game game,
            ITrsService trsService,
            ILoyaltyService loyaltyService,
            DynamicConfig.IDynamicConfig dynamicConfig,
            RemoteResourcesExtensions.Assets.IRemoteAssetsHandler assetsHandler, 
            LoyaltySettings loyaltySettings,
            EventBus.IEventBusService eventBusService, 
            IApplicationStateHolder applicationStateHolder, 
            IFeatureProvider featureProvider,
            ISocialNetworkProfileProvider socialNetworkProfileProvider,
            GenericCommandProxy commandProxy,
            ISharingAvailabilityProvider sharingAvailabilityProvider,
            IGamerSettings gamerSettings,
            IUserBonusService userBonusService,
            ITimeBonusesService timeBonusesService)
            : base(
                uiFactory: uiFactory,
                overlayFactory: overlayFactory,
                commandFactory: commandFactory,
                lottoBonusApi: lottoBonusApi,
                executionStrategies: executionStrategies, 
                gameSession: gameSession, 
                game: game, 
                renvatraAnalytics: renvatraAnalytics, 
                balanceUpdater: balanceUpdater,
                allowNotificationsTrigger: allowNotificationsTrigger,
                trsService: trsService,
                loyaltyService: loyaltyService,
                dynamicConfig: dynamicConfig,
                lottoBonusSettings: lottoBonusSettings,
                assetsHandler: assetsHandler,
                loyaltySettings: loyaltySettings,
                eventBusService: eventBusService,
                applicationStateHolder: applicationStateHolder,
                featureProvider: featureProvider,
                sharingAvailabilityProvider: sharingAvailabilityProvider,
                gamerSettings: gamerSettings,
                userBonusService: userBonusService)
        {
            // These three dependencies are kept here; every other constructor argument goes to the
            // base class.
            this._socialNetworkProfileProvider = socialNetworkProfileProvider;
            _commandProxy = commandProxy;
            _timeBonusesService = timeBonusesService;
        }

        protected override async void OnStart()
        {
            // Without these resources there is no usable Screen, so the controller completes with
            // no result before any handler is attached.
            if (await TryCreateResources("lottobonus_free") == false)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // Handlers are attached only once the screen exists, and OnStop removes the same four;
            // the close button maps to HandleBackButton.
            this.Screen.ShuffleButtonClicked += OnShuffleButtonClicked;
            this.Screen.WinResultViewCloseButtonClicked += OnWinResultViewCloseButtonClicked;
            this.Screen.CloseButtonClicked += HandleBackButton;
            this.Screen.WinResultViewCollectButtonClicked += OnWinResultViewCollectButtonClicked;
            
            // The time-bonus path defers the spin to the shuffle click, while the legacy path
            // spins before showing the screen.
            if(UseTimeBonusesService)
                await OnShowStartAnimation();
            else
                await OnShowStartAnimationLegacy();
        }

        private async Task OnShowStartAnimation()
        {
            // The cast expects a LottoBonusSettingsModel for QUICK_BONUS; equality with Empty
            // means no settings, and a stop during the await also ends with no result.
            var lottoBonusSettings = (LottoBonusSettingsModel)await _timeBonusesService.GetSettings(BonusType, -1);
            if (!IsControllerAlive || lottoBonusSettings == LottoBonusSettingsModel.Empty)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // Only BonusWinValue is used from the special-bonus settings, as the value shown
            // before the spin.
            var supperSpinSettings = (SpecialBonusSettingsModel)await _timeBonusesService.GetSettings(BonusTypeId.SPECIAL_BONUS, -1);
            if (!IsControllerAlive || supperSpinSettings == SpecialBonusSettingsModel.Empty)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // When the screen's balance animator fires, the balance updater lowers the shown
            // balance by the current BonusValue over the given duration.
            Screen.BalanceIndicationAnimator.RunUpdateBalance += (duration) => BalanceUpdater.DecreaseDelta(BonusValue, duration);

            // Before any spin, the screen shows the special-bonus win value and every configured
            // ball multiplier in configured order.
            Screen.SetInitialValues(supperSpinSettings.BonusWinValue,
                                    CreateBallsList(),
                                    StopToken);

            // Promotion title and text come from LottoBonusSettings, not from the fetched settings
            // model.
            if (LottoBonusSettings.IsPromotionOn)
                Screen.SetPromotion(LottoBonusSettings.PromotionTitle, LottoBonusSettings.PromotionText);
            
            TrackSimpleEvent("COLLECT_LOTTO_BONUS");

            // Shown with an empty showing behavior whose fade starts at coefficient 1.
            ViewContext.Show(Screen, StopToken, SYDENOR.Common.UI.ViewContext.ShowingBehaviorHelper
                                                           .ConfigureFade(SYDENOR.Common.UI.ViewContext.ShowingBehaviors<Evtero.Scene.V3.AbstractNode>.EmptyShowingBehavior(),
                                                                          f => f.InitialFadeCoefficient = 1f));

            // Copies each ball's Multiplier in order into a list sized up front; balls with
            // multipliers 2, 5 and 10 give [2, 5, 10].
            List<double> CreateBallsList()
            {
                var result = new List<double>(lottoBonusSettings.BallModels.Length);
                foreach (var ballModel in lottoBonusSettings.BallModels)
                    result.Add(ballModel.Multiplier);

                return result;
            }
        }

        /// <summary>
        /// Legacy start: the spin result is fetched first, so the screen opens with the response's
        /// bonus value and multipliers.
        /// </summary>
        private async Task OnShowStartAnimationLegacy()
        {
            await GetSpinBonusGameResult();
            // Only liveness is checked here; GetSpinBonusGameResult calls Complete itself when the
            // response fails its checks.
            if (!IsControllerAlive)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            Screen.BalanceIndicationAnimator.RunUpdateBalance += (duration) => BalanceUpdater.DecreaseDelta(BonusValue, duration);

            Screen.SetInitialValues(_lottoBonusSpinResult.bonusValue, _lottoBonusSpinResult.multipliersBonusInfo.multipliers, StopToken);

            if (LottoBonusSettings.IsPromotionOn)
                Screen.SetPromotion(LottoBonusSettings.PromotionTitle, LottoBonusSettings.PromotionText);
            
            TrackSimpleEvent("COLLECT_LOTTO_BONUS");

            ViewContext.Show(Screen, StopToken, SYDENOR.Common.UI.ViewContext.ShowingBehaviorHelper
                                                           .ConfigureFade(SYDENOR.Common.UI.ViewContext.ShowingBehaviors<Evtero.Scene.V3.AbstractNode>.EmptyShowingBehavior(),
                                                                          f => f.InitialFadeCoefficient = 1f));
        }
        /// <summary>
        /// Set from outside to resume a pending bonus; the next GetSpinBonusGameResult calls
        /// RestoreSpinBonus instead of SpinBonus and clears it, so only one restore is made.
        /// </summary>
        public bool IsRestoreBonus;
        private async Task GetSpinBonusGameResult()
        {
            // The overlay is disposed when the using block ends, so it covers the request but not
            // the checks below.
            using (OverlayFactory.Show(ViewContext))
            {
                if (IsRestoreBonus)
                {
                    _lottoBonusSpinResult = await RestoreSpinBonus();
                    // Cleared after the restore returns, so a later call issues a fresh SpinBonus.
                    IsRestoreBonus = false;
                }
                else
                {
                    _lottoBonusSpinResult = await SpinBonus();
                }
            }

            // A null response or a stop during the await ends the bonus with no result.
            if (_lottoBonusSpinResult == null || !IsControllerAlive)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            if (_lottoBonusSpinResult.multipliersBonusInfo == null)
            {
                Log.Error(LogCategory.Feature | LogCategory.Init, "Broken LottoBonus response, multipliersBonusInfo is (null)");
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // The index must fall inside the multipliers list: with five multipliers, indexes 0 to
            // 4 pass, while 5 or -1 is logged as a broken response.
            if (_lottoBonusSpinResult.multipliersBonusInfo.multipliers.IsNullOrEmpty() ||
                SelectedIndex < 0 || SelectedIndex >= _lottoBonusSpinResult.multipliersBonusInfo.multipliers.Count)
            {
                Log.Error(LogCategory.Feature | LogCategory.Init, "Broken LottoBonus response, multipliers array IsNullOrEmpty or incorrect selectedIndex");
                Complete(LottoBonusResult.Nothing);
                return;
            }
        }

        /// <summary>
        /// Screen is null when resource creation failed, so unsubscription is guarded; the
        /// completion event is tracked in both cases.
        /// </summary>
        protected override void OnStop()
        {
            if (Screen != null)
            {
                Screen.ShuffleButtonClicked -= OnShuffleButtonClicked;
                Screen.WinResultViewCloseButtonClicked -= OnWinResultViewCloseButtonClicked;
                Screen.CloseButtonClicked -= HandleBackButton;
                Screen.WinResultViewCollectButtonClicked -= OnWinResultViewCollectButtonClicked;
            }

            TrackSimpleEvent("LOTTO_BONUS_COMPLETE_SCREEN");
        }

        protected override async Task ShowAlreadyCollectedPopup()
        {
            var popup = await UIFactory.CreateAndInitializeAsync<AlreadyCollectedPopup>(StopToken);
            // A stopped controller or a popup that failed to be created returns without showing
            // anything.
            if (!IsControllerAlive || popup == null)
                return;

            // The popup is shown in its lotto-bonus form.
            await this.CreateAndShowPopup(popup.AsLottoBonus);
        }

        /// <summary>
        /// Per-loyalty-status percentages come from the TRS service's free-lotto table.
        /// </summary>
        protected override Dictionary<LoyaltyStatus, double> GetTrsBonusPercentages() => TrsService.LottoBonusFreeTrsPercents;
        /// <summary>
        /// Dynamic config node read for the fake TRS status percentages of this bonus.
        /// </summary>
        protected override string GetFakeTrsBonusDynamicConfigNode()                  => "lotto_bonus:fake_status_percents";
        protected override int[] GetDefaultTrsFakeBonusPercentages()                  => DefaultTrsFakeBonusPercentages;

        /// <summary>
        /// Seven default percentages, ascending from 0 to 100, returned by
        /// GetDefaultTrsFakeBonusPercentages.
        /// </summary>
        private static readonly int[] DefaultTrsFakeBonusPercentages = {0, 10, 20, 30, 50, 75, 100};

        /// <summary>
        /// The close button does not finish the bonus; it shows the terminate-app message instead.
        /// </summary>
        private void HandleBackButton()
        {
            ShowTerminateAppMessage();
        }

        private async void OnShuffleButtonClicked()
        {
            // On the time-bonus path the spin request is made here; on the legacy path the
            // response fetched at start is reused.
            if(UseTimeBonusesService)
                await GetSpinBonusGameResult();
            
            // Covers a stop during the spin; the response checks inside GetSpinBonusGameResult
            // complete the controller on their own.
            if (!IsControllerAlive)
            {
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // Passes the chosen index and the response's multipliers to the screen, then hides the
            // shuffle popup.
            Screen.SetSelectedValues(SelectedIndex, _lottoBonusSpinResult.multipliersBonusInfo.multipliers, base.StopToken);
            Screen.ShufflePopup_HideElement();

            // Animates with a configuration built from Screen.SphereR and a single selected index;
            // the win result appears only after the animation finishes.
            await Shuffle(new LottoFreeAnimatorConfiguration(Screen.SphereR), new List<int> { SelectedIndex });
            ShowWinResult();
        }

        private void ShowWinResult()
        {
            // Popup mode shows the result directly; panel mode first prepares the TRS panel, which
            // only the panels use.
            TrackImpressionSuccessEvent(GameFeatureDialogTypes.LottoBonus);

            LottoBonusWinResultData data = GetWinResultData();
            if(IsShowResultAsPopup)
                Screen.ShowFinishPopup(data);
            else
            {
                PrepareTrsPanel();
                Screen.ShowFinishPanels(data);
            }

            TrackSimpleEvent("LOTTO_BONUS_WELCOME_SCREEN");
        }

        /// <summary>
        /// The multiplier is looked up by SelectedIndex, so multipliers [1, 2, 5] with index 2 give
        /// 5; the bonus and TRS values come straight from the spin response.
        /// </summary>
        private LottoBonusWinResultData GetWinResultData() => new LottoBonusWinResultData
        {
            BonusValue = _lottoBonusSpinResult.bonusValue,
            Multiplier = _lottoBonusSpinResult.multipliersBonusInfo.multipliers[SelectedIndex],
            TrsBonusValue = _lottoBonusSpinResult.trsBonusValue,
            LoyaltyPercents = LoyaltyPercents,
            UserLoyaltyStatus = UserLoyaltyStatus,
            IsShareAvailable = IsShareAvailable,
            IsBoosted = IsBonusBoostedBySlotoClub()
        };

        private void OnWinResultViewCloseButtonClicked()
        {
            // Closing the result still collects the bonus, only without sharing.
            TrackDialogActionEvent(GameFeatureDialogTypes.LottoBonus, GameFeatureDialogActionTypes.Close);
            Finish(false);
        }

        private void OnWinResultViewCollectButtonClicked(bool isShare)
        {
            // isShare picks the tracked action and decides whether Finish shares after collecting.
            TrackDialogActionEvent(GameFeatureDialogTypes.LottoBonus,
                                   isShare
                                       ? GameFeatureDialogActionTypes.CollectAndSharing
                                       : GameFeatureDialogActionTypes.Collect);
            Finish(isShare);
        }

        /// <summary>
        /// Collects the bonus, plays the coin animation, then optionally shares and closes; a
        /// failed collect ends with no result and no animation.
        /// </summary>
        private async void Finish(bool share)
        {
            Log.Info(LogCategory.Feature | LogCategory.Api, "Collect hourly Bonus");

            var collectResponse = await CollectBonus();
            if (collectResponse == null)
            {
                Log.Error(LogCategory.Feature | LogCategory.Api, "Failed to collect Bonus");
                Complete(LottoBonusResult.Nothing);
                return;
            }

            // The collected amount replaces BonusValue, or 0 when the response has none; the coin
            // animation and the balance indicator handler both read it.
            BonusValue = collectResponse.bonusValue.GetValueOrDefault();
            if(IsLottoPremiumEnabled)
                Screen.DisableFadeOut();
            await StartCoinsAnimation(BonusValue, collectResponse.balance);

            // Premium mode skips the allow-notifications check.
            if(!IsLottoPremiumEnabled)
                await AllowNotificationsTrigger.CheckTrigger(this, AllowNotificationsSource.AfterLottoFree);

            // The small end window is shown unless the segment feature
            // HIDE_LOTTOFREE_WON_SMALL_POPUP is enabled.
            var showSimpleEndBonusWindow = !FeatureProvider.IsSegmentIdEnabled(GameFeature.HIDE_LOTTOFREE_WON_SMALL_POPUP);
            Screen.HideWinResultView(showSimpleEndBonusWindow);

            if (share)
            {
                // A stop before or during sharing returns without DoClose or Complete.
                if (!IsControllerAlive)
                    return;

                // The share payload carries the profile's first name, the collected amount and the
                // collect response's evidence token.
                BRITEVEX.Arena.Arena.LottoBonus.Model.LottoBonusSharing sharingData =
                    new BRITEVEX.Arena.Arena.LottoBonus.Model.LottoBonusSharing(_socialNetworkProfileProvider.FirstName,
                                                                      collectResponse.bonusValue.GetValueOrDefault(),
                                                                      collectResponse.evidenceToken);

                await _commandProxy.Execute("BRITEVEX.Sharing",
                                            "ShareGiftCoupon",
                                            new ShareGiftCouponParams(sharingData, ViewContext, StopToken, RegistrationReminderTriggers.SlotFeature));

                if (!IsControllerAlive)
                    return;
            }

            if(IsLottoPremiumEnabled)
            {
                // The animator is disposed once its fade-in has finished.
                using (var animator = new BRITEVEX.Arena.Arena.LottoBonus.Animation.LottoFadeAnimator(Game, Screen, BRITEVEX.Arena.Arena.LottoBonus.Animation.LottoFadeAnimator.Mode.FadeIn))
                {
                    await animator.Animate();
                }
            }

            Screen.DoClose(Evtero.Unit.Nothing);
            // The result reports the spin response's multipliers and bonusValue, not the collected
            // amount set above.
            Complete(new LottoBonusResult(_lottoBonusSpinResult.multipliersBonusInfo.multipliers,
                                          _lottoBonusSpinResult.bonusValue));
        }
    }
}
