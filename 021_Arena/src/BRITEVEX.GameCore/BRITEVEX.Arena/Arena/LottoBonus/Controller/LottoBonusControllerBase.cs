/*
 * Runs a lotto-style bonus screen whose concrete screen type and bonus type come from a subclass.
 * A subclass first calls TryCreateResources, which loads the ball asset package and then the
 * screen package, and then builds the template ball and the screen together. Spin, restore and
 * collect calls go to the lotto bonus API, wrapped in strategies that retry when there is no
 * internet and show popups on errors. Shuffle drives the ball animation into a finish node chosen
 * by the number of winning balls. Coin payouts are animated through an event-bus message round
 * trip. Loyalty status and percentages feed the TRS panel, with fallbacks while the TRS or loyalty
 * service is in maintenance.
 */
using DynamicConfig;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Analytics;
using BRITEVEX.Analytics.EventStreaming.Events;
using BRITEVEX.Analytics.FeaturesTracking;
using BRITEVEX.Arena.Arena.LottoBonus.Animation;
using BRITEVEX.Arena.Arena.LottoBonus.Models;
using BRITEVEX.Arena.Arena.LottoBonus.Settings;
using BRITEVEX.Arena.Arena.LottoBonus.View;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Bonuses.API.Contracts;
using BRITEVEX.Bonuses.API.Models;
using BRITEVEX.Bonuses.API.Models.LottoBonus;
using BRITEVEX.CoinsFlyAnimation.Api.Settings;
using SM.Common.Log;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.GameState;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Payments.API.Analytics;
using BRITEVEX.Payments.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.SlotoClub.Model.Interfaces;
using BRITEVEX.Sharing.API;
using BRITEVEX.Trs.API;
using BRITEVEX.Trs.API.Contracts.Service;
using BRITEVEX.Trs.API.Model.Loyalty;
using BRITEVEX.Trs.API.Settings;
using BRITEVEX.UserBonuses.API;
using EventBus;
using EventBus.Extensions;
using Evtero;
using Evtero.Ext;
using Evtero.Scene.V3;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Core.Utils;

namespace BRITEVEX.Arena.Arena.LottoBonus.Controller
{
    using Game = Evtero.Game;
    /// <summary>
    /// Generic over the screen type so that subclasses get a typed Screen. The controller's result
    /// type is LottoBonusResult.
    /// </summary>
    public abstract class LottoBonusControllerBase<TScreen> :
        SYDENOR.Common.Controllers.Infra.UIControllerWithResultBase<LottoBonusResult>, ICommandFactoryAware where TScreen : LottoBonusScreenBase
    {
        protected readonly GameSession GameSession;
        protected readonly Game Game;
        protected readonly IExecutionStrategies ExecutionStrategies;

        protected readonly IBalanceUpdater BalanceUpdater;
        protected readonly IAllowNotificationsTrigger AllowNotificationsTrigger;

        protected readonly ITrsService TrsService;
        protected readonly ILoyaltyService LoyaltyService;

        private readonly ICommandFactory _commandFactory;
        private readonly ILottoBonusApi _lottoBonusApi;

        protected readonly IDynamicConfig DynamicConfig;
        private readonly LoyaltySettings _loyaltySettings;

        protected readonly LottoBonusSettings LottoBonusSettings;
        protected readonly IRemoteAssetsHandler AssetsHandler;

        private readonly RenvatraAnalytics _analytics;

        private readonly IEventBusService _eventBusService;

        private readonly IApplicationStateHolder _applicationStateHolder;

        /// <summary>
        /// Ball instance created by TryCreateResources. It is kept only so that OnDispose can
        /// release it.
        /// </summary>
        private LottoBonusBall _templateBall;

        protected readonly IFeatureProvider FeatureProvider;

        /// <summary>
        /// Holds only the value last computed by UserLoyaltyStatus. Nothing reads it back without
        /// recomputing.
        /// </summary>
        private LoyaltyStatus _userLoyaltyStatus;

        protected readonly IUserBonusService UserBonusService;

        /// <summary>
        /// Stays null until TryCreateResources succeeds. PrepareTrsPanel, Shuffle and the coin
        /// animation all dereference it, so they must run after a successful load.
        /// </summary>
        protected TScreen Screen;
        private readonly ISharingAvailabilityProvider _sharingAvailabilityProvider;
        private readonly IGamerSettings _gamerSettings;
        protected double BonusValue;

        /// <summary>
        /// Replaced on every Shuffle call, so OnDispose stops only the most recent animator.
        /// </summary>
        private LottoBallsAnimator _animator;

        /// <summary>
        /// Lazily filled by LoyaltyPercents and never reset. Whichever maintenance state holds on
        /// the first read decides the percentages for the rest of the controller's life.
        /// </summary>
        private Dictionary<LoyaltyStatus, double> _loyaltyPercents;

        protected bool UseTimeBonusesService => FeatureProvider.IsFeatureIdEnabled(GameFeatureString.TimeBonusesApiMigration);

        protected abstract BonusTypeId BonusType { get; }

        protected LottoBonusControllerBase(
            IUIFactory uiFactory,
            IOverlayFactory overlayFactory,
            ICommandFactory commandFactory,
            ILottoBonusApi lottoBonusApi,
            IExecutionStrategies executionStrategies,
            GameSession gameSession,
            Game game,
            RenvatraAnalytics renvatraAnalytics,
            IBalanceUpdater balanceUpdater,
            IAllowNotificationsTrigger allowNotificationsTrigger,
            ITrsService trsService,
            ILoyaltyService loyaltyService,
            IDynamicConfig dynamicConfig,
            LottoBonusSettings lottoBonusSettings,
            IRemoteAssetsHandler assetsHandler,
            LoyaltySettings loyaltySettings,
            IEventBusService eventBusService,
            IApplicationStateHolder applicationStateHolder,
            IFeatureProvider featureProvider,
            ISharingAvailabilityProvider sharingAvailabilityProvider,
            IGamerSettings gamerSettings,
            IUserBonusService userBonusService
           ) : base(uiFactory, overlayFactory)
        {
            _commandFactory = commandFactory;
            _lottoBonusApi = lottoBonusApi;
            ExecutionStrategies = executionStrategies;
            GameSession = gameSession;
            Game = game;
            _analytics = renvatraAnalytics;

            BalanceUpdater = balanceUpdater;
            AllowNotificationsTrigger = allowNotificationsTrigger;

            TrsService = trsService;
            LoyaltyService = loyaltyService;

            DynamicConfig = dynamicConfig;

            LottoBonusSettings = lottoBonusSettings;
            AssetsHandler = assetsHandler;

            _loyaltySettings = loyaltySettings;

            _eventBusService = eventBusService;
            _applicationStateHolder = applicationStateHolder;

            FeatureProvider = featureProvider;
            _sharingAvailabilityProvider = sharingAvailabilityProvider;
            _gamerSettings = gamerSettings;
            UserBonusService = userBonusService;
        }

        public ICommandFactory CommandFactory => _commandFactory;

        public override bool HasFastInitialization => true;

        /// <summary>
        /// Recomputed on every read. Maintenance wins first, then LevelSeven is reported as
        /// LevelSix unless the duplicated-level segment is enabled, and otherwise the service
        /// status passes through. For example, a user at LevelSeven without the segment is shown
        /// LevelSix.
        /// </summary>
        public LoyaltyStatus UserLoyaltyStatus
        {
            get
            {
                if (IsTrsServiceMaintenance)
                {
                    // During maintenance the live service status is ignored and the status stored
                    // in loyalty settings is used instead.
                    _userLoyaltyStatus = _loyaltySettings.OldSocialStatus.Value;
                }
                else if (LoyaltyService.SocialStatus == LoyaltyStatus.LevelSeven && !FeatureProvider.IsSegmentIdEnabled(GameFeature.TrsDuplicatedLevelSegment))
                {
                    _userLoyaltyStatus = LoyaltyStatus.LevelSix;
                }
                else
                {
                    _userLoyaltyStatus = LoyaltyService.SocialStatus;
                }

                return _userLoyaltyStatus;
            }
        }

        /// <summary>
        /// The first read picks config-based fake percentages during maintenance or the subclass's
        /// TRS percentages otherwise. Later reads return the cached dictionary.
        /// </summary>
        public Dictionary<LoyaltyStatus, double> LoyaltyPercents
        {
            get
            {
                if (_loyaltyPercents != null)
                {
                    return _loyaltyPercents;
                }
                if (IsTrsServiceMaintenance)
                {
                    _loyaltyPercents = GetFakeLoyaltyPercentages();
                }
                else
                {
                    _loyaltyPercents = GetTrsBonusPercentages();
                }

                return _loyaltyPercents;
            }
        }

        /// <summary>
        /// True if either the loyalty service or the TRS service reports maintenance.
        /// </summary>
        protected bool IsTrsServiceMaintenance => LoyaltyService.IsMaintenance || TrsService.IsMaintenance;
        protected bool IsShareAvailable => _sharingAvailabilityProvider.IsSharingAvailable;

        /// <summary>
        /// Results are shown as a popup unless the user is in the offer-carousel segment.
        /// </summary>
        protected bool IsShowResultAsPopup => !FeatureProvider.IsSegmentIdEnabled(GameFeature.LottoBonusOfferCarousel);

        /// <summary>
        /// Requires Screen to exist. It reads both loyalty properties, which may fill the
        /// percentage cache.
        /// </summary>
        public void PrepareTrsPanel()
        {
            Screen.IsTrsBoostEnable = GameSession.Promotions.IsEnabled(BRITEVEX.Promotions.Model.GamePromotion.TrsBonusConcreteOffer);
            Screen.InitTrsPanel(LoyaltyPercents, UserLoyaltyStatus);
        }

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// DisposeIfNotNull lets disposal run even when resources were never created. The animator
        /// is stopped only if Shuffle ran.
        /// </summary>
        protected override void OnDispose()
        {
            Screen.DisposeIfNotNull();
            _templateBall.DisposeIfNotNull();

            if (_animator != null)
            {
                _animator.Stop();
            }
        }

        protected abstract Task ShowAlreadyCollectedPopup();

        /// <summary>
        /// Returns false if the controller died during either asset request or if a package failed
        /// to load. The ball package is requested before the screen package, and the screen package
        /// is not requested if the ball package failed.
        /// </summary>
        protected async Task<bool> TryCreateResources(string screenPackage)
        {
            var ballLoaded = await AssetsHandler.RequestAndWait("lottobonus_ball", StopToken, ViewContext, OverlayFactory);
            if (!IsControllerAlive || !ballLoaded) return false;

            var screenLoaded = await AssetsHandler.RequestAndWait(screenPackage, StopToken, ViewContext, OverlayFactory);
            if (!IsControllerAlive || !screenLoaded) return false;

            // Both creations are started together and given CancellationToken.None, so once
            // started they run to completion and are not cancelled by the stop token.
            var lottoBonusBallTask = TaskUtils.Run(() => UIFactory.CreateAndInitialize<LottoBonusBall>(), CancellationToken.None);
            var screenTask = TaskUtils.Run(() => CreateScreen(), CancellationToken.None);

            await Task.WhenAll(lottoBonusBallTask, screenTask);

            // Reading Result does not block here because Task.WhenAll has already finished both
            // tasks.
            _templateBall = lottoBonusBallTask.Result;
            Screen = screenTask.Result;
            return true;
        }

        protected abstract Dictionary<LoyaltyStatus, double> GetTrsBonusPercentages();
        protected abstract string GetFakeTrsBonusDynamicConfigNode();
        protected abstract int[] GetDefaultTrsFakeBonusPercentages();

        /// <summary>
        /// Initialises the share checkbox from the gamer's saved checkbox state.
        /// </summary>
        private TScreen CreateScreen()
        {
            var scr = UIFactory.CreateAndInitialize<TScreen>();
            scr.WithShareValueHolder(_gamerSettings.ShareCheckboxStateChecked);
            return scr;
        }

        /// <summary>
        /// The finish node depends on the number of winning indexes: one, two or three balls map to
        /// the matching finish ball. Any other count leaves finishNode at its default. The returned
        /// task is the animator's run over those indexes.
        /// </summary>
        protected Task Shuffle(AnimatorConfiguration ballConfiguration, List<int> winIndexes)
        {
            var finishNode = default(ControlNode);

            switch (winIndexes.Count)
            {
                case 1:
                    finishNode = Screen.FinishBall;
                    break;
                case 2:
                    finishNode = Screen.FinishBallTwo;
                    break;
                case 3:
                    finishNode = Screen.FinishBallThree;
                    break;
            }

            // The animator receives the carousel-segment flag and the screen's scale and sphere
            // geometry. It is stored so that OnDispose can stop it.
            _animator = new LottoBallsAnimator(Screen.AnimatingBalls,
                ballConfiguration,
                finishNode,
                FeatureProvider.IsSegmentIdEnabled(GameFeature.LottoBonusOfferCarousel),
                Screen.Scale,
                Screen.SphereR,
                Screen.WorldSphereX,
                Screen.WorldSphereY);
            return _animator.Animate(winIndexes);
        }

        /// <summary>
        /// Asks the server for an existing spin result of this bonus type. No-internet errors retry
        /// behind a popup bound to the stop token, and other recoverable exceptions show the
        /// contact-support popup.
        /// </summary>
        protected Task<SpinLottoBonusResponse> RestoreSpinBonus()
        {
            return Exec.AsyncBlock(() => _lottoBonusApi.RestoreSpinLottoBonus(BonusType))
                .With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken))
                .With(func => ExecutionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup)).Build();
        }

        /// <summary>
        /// Same strategy chain as RestoreSpinBonus, but requests a new spin.
        /// </summary>
        protected Task<SpinLottoBonusResponse> SpinBonus()
        {
            return Exec.AsyncBlock(() => _lottoBonusApi.SpinLottoBonus(BonusType))
                .With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken))
                .With(func => ExecutionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup)).Build();
        }

        /// <summary>
        /// The overlay stays up for both the collect call and the user-bonus refresh, and it is
        /// removed when the using block ends.
        /// </summary>
        protected async Task<CollectLottoBonusResponse> CollectBonus()
        {
            CollectLottoBonusResponse response;
            using (OverlayFactory.Show(ViewContext))
            {
                // MegaLotto is collected as SuperLotto and every other type as itself, so a
                // MegaLotto controller sends SuperLotto. An API error whose code marks the bonus
                // as already collected runs ShowAlreadyCollectedPopup. Other recoverable errors
                // run ShowErrorPopup.
                response = await Exec.AsyncBlock(() => _lottoBonusApi.CollectLottoHourlyBonus(BonusType == BonusTypeId.MegaLotto ? BonusTypeId.SuperLotto : BonusType))
                    .With(func => ExecutionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, null, StopToken))
                    .With(func => ExecutionStrategies.ExecuteOnException<ApiCommunication.Exceptions.ApiResponseException, CollectLottoBonusResponse>(func, ShowAlreadyCollectedPopup, ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode)))
                    .With(func => ExecutionStrategies.ExecuteOnRecoverableException(func, ShowErrorPopup)).Build();

                // Skips the refresh if the controller was disposed while the collect call was in
                // flight.
                if (IsControllerAlive)
                {
                    await UserBonusService.Refresh();
                }
            }
            return response;
        }

        protected Task StartCoinsAnimation(double bonusValue, double realBalance)
        {
            return ShowSecondCurrencyCoinsAnimation(bonusValue, realBalance);
        }

        /// <summary>
        /// Bridges the event bus to a task that completes when the coin animation reports it has
        /// finished or when the stop token fires. Both subscriptions are disposed at that point.
        /// </summary>
        private Task ShowSecondCurrencyCoinsAnimation(double bonusValue, double realBalance)
        {
            var showResult = new TaskCompletionSource<Unit>();

            // Set to an empty array first because the callback captures the variable. The callback
            // then sees the array assigned just below.
            var subscriptions = new IDisposable[0];
            Action onAnimationFinishedCallback = () =>
            {
                subscriptions.DisposeAll();
                showResult.SetResult(Unit.Nothing);
            };

            subscriptions = new IDisposable[]
            {
                _eventBusService.SubscribeSimple("SM.Arena:Coins", "CoinsAnimationFinished",
                    onAnimationFinishedCallback),
                StopToken.Register(onAnimationFinishedCallback)
            };

            // Published only after subscribing, so a finish event raised by the animation is not
            // missed. Both bonus and real balance values go to the animation.
            _eventBusService.Publish("SM.Arena:Coins", "StartCoinsAnimation",
                new CoinsFlyFixedAnimationParameters(Screen.CoinsAnimationContainerNode, bonusValue, realBalance));

            return showResult.Task;
        }

        /// <summary>
        /// Runs the contact-support command with this controller as its argument. It is used as the
        /// fallback for recoverable API errors.
        /// </summary>
        protected Task ShowErrorPopup()
        {
            return _commandFactory.Get<ContactSupportCommand>().Execute(this);
        }

        /// <summary>
        /// Only MegaLotto and PremiumMegaLotto can be boosted, each by its own club flag. All other
        /// bonus types return false.
        /// </summary>
        protected bool IsBonusBoostedBySlotoClub()
        {
            switch (BonusType)
            {
                case BonusTypeId.MegaLotto:
                    return GameSession.SlotoClubModelRepository.IsLottoBonusBoostActive;
                case BonusTypeId.PremiumMegaLotto:
                    return GameSession.SlotoClubModelRepository.IsLottoBonusPremiumBoostActive;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Does nothing when Game is not a RenvatraGame.
        /// </summary>
        protected void ShowTerminateAppMessage()
        {
            ((Game as RenvatraGame))?.TryTerminateApp();
        }

        /// <summary>
        /// Logs a special-offer dialog impression in the transaction funnel. The "n" argument is
        /// passed through as given.
        /// </summary>
        protected void TrackImpressionSuccessEvent(GameFeatureDialogTypes dialogType)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionSuccessEvent(GameFeatureTypes.SpecialOffer, dialogType, "n")).ApplyFunnel("transaction").Build());
        }

        /// <summary>
        /// Records the current application state with the buy action under the business-monitoring
        /// tag.
        /// </summary>
        protected void TrackUserBuyEvent(TransactionSourceType transactionSourceType)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(BuyActionEvents.UserBuyActionEvent(transactionSourceType, _applicationStateHolder.ApplicationState, "BUSINESS_MONITORING")).ApplyFunnel("transaction").Build());
        }

        /// <summary>
        /// Always reports the DailyLotto dialog type with the no-offers error code, whatever the
        /// subclass's bonus type.
        /// </summary>
        protected void TrackImpressionFailedEvent()
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogImpressionFailEvent(GameFeatureTypes.SpecialOffer, GameFeatureDialogTypes.DailyLotto, GameFeatureErrorCodeTypes.NoOffersGeneratedIngame)).ApplyFunnel("transaction").Build());
        }

        /// <summary>
        /// Sends empty strings and zero for the other event fields, so only the dialog name varies.
        /// </summary>
        protected void TrackMonetizationFailedEvent(string dialogName)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(MonetizationDialogImpressionEvents.MonetizationDialogImpressionFailEvent(string.Empty, string.Empty, 0, dialogName)).ApplyFunnel("transaction").Build());
        }

        protected void TrackDialogActionEvent(GameFeatureDialogTypes dialogType, GameFeatureDialogActionTypes actionType)
        {
            _analytics.LogEvent(_analytics.CreateEventBuilder(GameFeatureEvents.GameFeatureDialogUserActionEvent(GameFeatureTypes.SpecialOffer, dialogType, actionType, "n")).ApplyFunnel("transaction").Build());
        }

        protected void TrackSimpleEvent(string eventName)
        {
            // Unlike the other tracking methods, this one applies no funnel.
            _analytics.LogEvent(ES.Event(eventName));
        }

        /// <summary>
        /// The dynamic-config list is used only if, after keeping just its boxed int entries,
        /// exactly seven remain. Otherwise the subclass defaults apply, and those defaults must
        /// hold at least seven values for the loop below.
        /// </summary>
        private Dictionary<LoyaltyStatus, double> GetFakeLoyaltyPercentages()
        {
            var result = new Dictionary<LoyaltyStatus, double>();
            var fakeBonusPercentages = GetDefaultTrsFakeBonusPercentages();

            if (DynamicConfig.TryGet<List<object>>(GetFakeTrsBonusDynamicConfigNode(), out var bonusPercents))
            {
                // OfType<int> drops entries that are not boxed ints, which can leave fewer than
                // seven and so fall back to the defaults.
                fakeBonusPercentages = bonusPercents.OfType<int>().ToArray();

                // basic percents will be taken
                if (fakeBonusPercentages.Length != 7)
                {
                    fakeBonusPercentages = GetDefaultTrsFakeBonusPercentages();
                }
            }

            int i = 0;
            while (i < 7)
            {
                // The pre-increment makes the keys run from (LoyaltyStatus)1 to (LoyaltyStatus)7
                // while the array index runs from 0 to 6. For example, on the first pass i becomes
                // 1 and an entry of 25 stores 0.25 under (LoyaltyStatus)1.
                result[(LoyaltyStatus)(++i)] = fakeBonusPercentages[i-1] / 100d;
            }

            return result;
        }
    }
}
