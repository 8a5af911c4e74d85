/*
 * Drives the bonus slot of the bottom panel from `GameSession.BonusModel`. While the bonus is
 * counting down it shows a countdown with the HR power, boost-me or bonanza booster info. Once the
 * bonus is ready it switches the panel to a ready state, and a click launches the mega, lotto or
 * hourly (special) bonus flow. `OnStart` wires the panel, payment and booster events and `OnStop`
 * unwires them. `LoadBonusInfo` refreshes the session from the server and `UpdateBonusState`
 * redraws from it. `_bonusBusyCounter` blocks clicks and purchase-triggered reloads while a ready
 * animation or an hourly collection is in progress. `RunPurchaseRecovery` replays mega bonuses
 * owed from restored purchases, one check at a time.
 */
namespace BRITEVEX.Arena.Panels
{
    using Evtero;
    using Evtero.Ext;
    using Evtero.Scene;
    using Nito.AsyncEx;
    using SYDENOR.Common;
    using Core;
    using SYDENOR.Common.Controllers.Infra;
    using SYDENOR.Common.UI;
    using SYDENOR.Common.UI.ViewContext;
    using SYDENOR.Common.Utils;
    using BRITEVEX.Arena.Arena.LottoBonus;
    using BRITEVEX.Arena.Arena.MegaBonus;
    using BRITEVEX.Arena.Panels.UI;
    using BRITEVEX.Shared;
    using BRITEVEX.Shared.Analytics;
    using BRITEVEX.Shared.Analytics.EventStreaming.Events;
    using BRITEVEX.Shared.API.Bonus;
    using BRITEVEX.Shared.API.Infra;
    using BRITEVEX.Shared.API.Model.Lobby;
    using BRITEVEX.Shared.API.Model.Lobby.Promotions;
    using BRITEVEX.Shared.API.Model.PersonalOffers;
    using BRITEVEX.Shared.Assets;
    using BRITEVEX.Shared.Boosters;
    using BRITEVEX.Shared.Boosters.Models;
    using BRITEVEX.Shared.Common;
    using BRITEVEX.Shared.Common.Model;
    using BRITEVEX.Shared.Common.Views;
    using BRITEVEX.Shared.Common.Views.Overlays;
    using BRITEVEX.Shared.Gifts;
    using BRITEVEX.Shared.Gifts.View;
    using BRITEVEX.Shared.Logging;
    using BRITEVEX.Shared.Notifications;
    using BRITEVEX.Shared.Payments.Controller;
    using BRITEVEX.Shared.Payments.Model;
    using BRITEVEX.Shared.Payments.Service;
    using BRITEVEX.Shared.Payments.View;
    using BRITEVEX.Shared.PersonalOffers.Service;
    using BRITEVEX.Shared.Resources;
    using BRITEVEX.Shared.Settings;
    using System;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using XLog;

    /// <summary>
    /// Needs `Panel`, `ShowFadeForLotto` and `OldViewContextCanvas` assigned before it starts,
    /// because the start, popup and bonus flows use them without null checks.
    /// </summary>
    public class BonusController : BRITEVEX.Shared.UIControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("BonusController");

        private readonly Game _game;
        private readonly ControllerFactory _controllerFactory;
        private readonly BonusApi _bonusApi;
        private readonly CommandFactory _commandFactory;
        private readonly GameSession _gameSession;
        private readonly PromoSettings _promoSettings;
        private readonly BoostersService _boostersService;
        private readonly GamerSettings _gamerSettings;
        private readonly AppSettings _appSettings;
        private readonly ExecutionStrategies _executionStrategies;
        private readonly LocalNotificationsScheduler _localNotificationsScheduler;
        private readonly PaymentRecoverMonitor _paymentRecoverMonitor;
        private readonly PersonalOffersService _personalOffersService;
        private readonly IPaymentService _paymentService;
        private readonly RenvatraAnalytics _analytics;
        /// <summary>
        /// A single-slot semaphore, so that `CheckMegaBonusRecovery` calls from
        /// `RunPurchaseRecovery` and from live recovered-purchase events run one after another
        /// instead of showing two restore prompts at once.
        /// </summary>
        private readonly AsyncSemaphore _megaBonusRecoverySemaphore = new AsyncSemaphore(1);
        /// <summary>
        /// Countdown timer driven by the panel's frame pulse; it is null whenever no countdown is
        /// running.
        /// </summary>
        private GameTimer _bonusTimer;
        /// <summary>
        /// Raised around `Panel.SetBonusReady` and for the whole hourly collection. The hourly
        /// increment is undone either in the empty-response branch of `ProcessHourlyBonus` or in
        /// `CoinsAnimation.OnDispose` once a response is attached. While it is above zero, bonus
        /// clicks and purchase reloads are ignored.
        /// </summary>
        private int _bonusBusyCounter;
        /// <summary>
        /// Stays false until `ProcessRestoredPayments` first runs, so recovered purchases reported
        /// earlier by the monitor are left for that batch pass rather than handled live.
        /// </summary>
        private bool _paymentRestoreAllowed;
        /// <summary>
        /// The bonanza booster whose `TimerElapsed` and `Finished` handlers are currently attached;
        /// the handlers are detached before this is replaced and again in `OnStop`.
        /// </summary>
        private BoosterBase _activeBooster;
        /// <summary>
        /// Composite of the counter and flying-coin animations built by `PrepareCoinsAnimation`; it
        /// is disposed by `OnStop`, `StopCoinsAnimation`, `OnCoinsAnimationCompleted` or a failed
        /// collection.
        /// </summary>
        private ComplexSceneAnimation _specialBonusAnimator;

        public BonusController(
            Game game,
            BonusApi bonusApi,
            ControllerFactory controllerFactory,
            IOverlayFactory overlayFactory,
            CommandFactory commandFactory,
            UIFactory uiFactory,
            GameSession gameSession,
            GamerSettings gamerSettings,
            AppSettings appSettings,
            ExecutionStrategies executionStrategies,
            LocalNotificationsScheduler localNotificationsScheduler,
            PaymentRecoverMonitor paymentRecoverMonitor,
            PersonalOffersService personalOffersService,
            IPaymentService paymentService,
            RenvatraAnalytics analytics,
            PromoSettings promoSettings,
            BoostersService boostersService)
            : base(uiFactory, overlayFactory)
        {
            _game = game;
            _bonusApi = bonusApi;
            _controllerFactory = controllerFactory;
            _commandFactory = commandFactory;
            _gameSession = gameSession;
            _gamerSettings = gamerSettings;
            _appSettings = appSettings;
            _executionStrategies = executionStrategies;
            _localNotificationsScheduler = localNotificationsScheduler;
            _paymentRecoverMonitor = paymentRecoverMonitor;
            _personalOffersService = personalOffersService;
            _paymentService = paymentService;
            _analytics = analytics;
            _promoSettings = promoSettings;
            _boostersService = boostersService;
        }

        /// <summary>
        /// Forwards the visibility of the full-screen mega and lotto views; `PlayLottoBonus` also
        /// raises false once the lotto controller has finished.
        /// </summary>
        public event Action<bool> FullScreenBonusVisibilityChanged = delegate { };

        /// <summary>
        /// Raised only when `IsBoostMe` actually flips, because `ShowBoostMe` and `HideBoostMe`
        /// return early when nothing changes.
        /// </summary>
        public event Action BoostMeVisualStateChanged = delegate { };

        /// <summary>
        /// Raised when the bonus slot or lotto timer is clicked during countdown while a bonanza
        /// booster is active and boost-me is not shown.
        /// </summary>
        public event Action ShowBonanzaTooltip = delegate { };

        /// <summary>
        /// Raised just before the lotto "soon" or "don't forget" popup is shown, inside the lotto
        /// fade.
        /// </summary>
        public event Action LottoSoonPopupShowed = delegate { };

        /// <summary>
        /// True while the boost-me offer occupies the slot; a click then opens the payment page,
        /// and the lotto-soon popup is skipped after hourly coins land.
        /// </summary>
        public bool IsBoostMe { get; private set; }

        public BottomPanel Panel;

        /// <summary>
        /// Each lotto popup runs inside a using block on the returned handle, so the fade is
        /// disposed only after the popup closes.
        /// </summary>
        public Func<IDisposable> ShowFadeForLotto;

        /// <summary>
        /// Canvas handed to the mega and lotto controllers and used to host the flying-coins scene.
        /// </summary>
        public SceneObject OldViewContextCanvas;

        protected override void OnInitialize()
        {
        }

        /// <summary>
        /// If a purchase was made in a slot, the flag is cleared and bonus info is reloaded before
        /// the first draw, so the panel starts from server data. Because this is `async void`, the
        /// payment and booster subscriptions below are attached only after that reload completes.
        /// </summary>
        protected override async void OnStart()
        {
            Panel.BonusClicked += OnBonusClicked;
            Panel.LottoTimerClicked += OnLottoTimerClicked;
            Panel.HourlyBonusAnimationFinished += UpdateBonusState;
            _paymentRecoverMonitor.PurchaseRecovered += OnPaymentRecoverMonitorPurchaseRecovered;

            if (_gamerSettings.MadePurchaseInSlot)
            {
                _gamerSettings.MadePurchaseInSlot = false;
                await LoadBonusInfo();
            }

            Panel.Empty();
            UpdateBonusState();

            _paymentService.Purchased += OnPurchaseMade;
            _paymentService.PurchaseRecovered += OnPurchaseMade;
            _boostersService.Boosters.ItemsChanged += BoostersServiceOnBoostersChanged;
        }

        /// <summary>
        /// Mirrors `OnStart`. It also disposes any running coin animation, stops the countdown and
        /// detaches from the active booster so no callback reaches a stopped controller.
        /// </summary>
        protected override void OnStop()
        {
            Panel.BonusClicked -= OnBonusClicked;
            Panel.LottoTimerClicked -= OnLottoTimerClicked;
            Panel.HourlyBonusAnimationFinished -= UpdateBonusState;
            _paymentRecoverMonitor.PurchaseRecovered -= OnPaymentRecoverMonitorPurchaseRecovered;
            _paymentService.Purchased -= OnPurchaseMade;
            _paymentService.PurchaseRecovered -= OnPurchaseMade;
            _specialBonusAnimator.DisposeIfNotNull();
            KillBonusTimer();
            _boostersService.Boosters.ItemsChanged -= BoostersServiceOnBoostersChanged;

            if (_activeBooster != null)
            {
                _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
                _activeBooster.Finished -= ActiveBoosterOnFinished;
            }
        }

        protected override void OnDispose()
        {
        }

        /// <summary>
        /// Adds a `MegaBonusController` child and waits for it to finish, then reloads bonus info
        /// so the panel shows the next bonus. `isRestore` is true only when replaying a bonus owed
        /// from a recovered purchase.
        /// </summary>
        private async Task PlayMegaBonus(BonusType bonusType, bool isRestore = false)
        {
            await this.CreateAndAddController<MegaBonusController, Unit>(_controllerFactory, _overlayFactory,
                c =>
                {
                    c.SetCanvas(OldViewContextCanvas);
                    c.BonusType = bonusType;
                    c.IsRestore = isRestore;
                    c.ViewVisibilityChanged += v => { FullScreenBonusVisibilityChanged(v); };
                });

            await ReloadBonusInfo();
        }

        /// <summary>
        /// Like `PlayMegaBonus`, but it also reports the full-screen view as hidden once the lotto
        /// controller completes, before reloading.
        /// </summary>
        private async Task PlayLottoBonus()
        {
            await this.CreateAndAddController<LottoBonusController, Unit>(_controllerFactory, _overlayFactory,
                c =>
                {
                    c.SetCanvas(OldViewContextCanvas);
                    c.ViewVisibilityChanged += v => { FullScreenBonusVisibilityChanged(v); };
                });

            FullScreenBonusVisibilityChanged(false);

            await ReloadBonusInfo();
        }

        /// <summary>
        /// A boost-me payment page or a bonanza tooltip takes precedence (countdown only);
        /// otherwise the lotto-soon popup is offered.
        /// </summary>
        private async void OnLottoTimerClicked()
        {
            if (await BonanzaShown())
            {
                return;
            }

            if (await ShowLottoSoon())
            {
                return;
            }
        }

        /// <summary>
        /// Clicks during a busy state are dropped. During countdown the click may open the boost-me
        /// payment page or the bonanza tooltip and otherwise does nothing. When the bonus is ready,
        /// the flow is chosen by the session's current bonus type.
        /// </summary>
        private async void OnBonusClicked()
        {
            Log.Info(LogCategory.Feature | LogCategory.Event, $@"Bonus {_gameSession.BonusModel.BonusType} clicked");

            if (_bonusBusyCounter > 0) return;

            if (await BonanzaShown())
            {
                return;
            }

            if (_gameSession.BonusModel.IsReady)
            {
                // Stopped first so timer ticks cannot re-enter `UpdateBonusState` while a bonus
                // flow is running.
                KillBonusTimer();

                if (_gameSession.BonusModel.BonusType == BonusType.MEGA_BONUS)
                {
                    if (_gameSession.IsFeatureEnabled(GameFeature.TwoWhiteWedges))
                    {
                        _analytics.TrackUI("/lobby/two-white-wedges-sp/collect-megabonus-clicked/");
                    }
                    await PlayMegaBonus(BonusType.MEGA_BONUS);

                    // The controller may have been stopped while the mega bonus played; the
                    // follow-up popups and offers are then skipped.
                    if (StopToken.IsCancellationRequested)
                    {
                        return;
                    }

                    await ShowLottoSoon();

                    await _personalOffersService.TriggerOffer(TriggerType.QuestCompleted);
                }
                else if (_gameSession.BonusModel.BonusType == BonusType.LOTTO_BONUS)
                {
                    _analytics.TrackUI("/lotto-bonus/collect/");

                    await PlayLottoBonus();
                }
                else if (_gameSession.BonusModel.BonusType == BonusType.SPECIAL_BONUS)
                {
                    await ProcessHourlyBonus();
                }
            }
        }

        /// <summary>
        /// Called by `CoinsAnimation` after an hourly collection, when the session already holds
        /// the next bonus. If that next bonus is a mega bonus and notifications are not known to be
        /// on (unset counts as off), the player is asked to allow them and the invite-friends
        /// trigger is skipped.
        /// </summary>
        private async void OnCoinsAnimationCompleted()
        {
            _specialBonusAnimator.DisposeIfNotNull();

            var inviteFriendsAllowed = true;

            if (_gameSession.BonusModel.BonusType == BonusType.MEGA_BONUS &&
                !(_appSettings.NotificationsEnabled.HasValue && _appSettings.NotificationsEnabled.Value))
            {
                inviteFriendsAllowed = false;

                var result = await this.CreateAndShowPopup(_overlayFactory,
                    () =>
                        _uiFactory.CreateAndInitialize<AllowNotificationsPopup>()
                            .AsAfter4thSpecialBonus());

                // A dismissed or cancelled popup is stored as false, the same as an explicit No.
                _appSettings.NotificationsEnabled.Value = result.IsCompleted && result.Result == YesNoPopupResult.Yes;
            }

            // The 3-hour power intro appears at most once. It is shown only when boost-me is off,
            // the lotto-soon popup did not show, the `Hr3` feature is absent and the seen flag is
            // unset; the flag is set before showing.
            if (!IsBoostMe)
            {
                var lottoSoonShown = await ShowLottoSoon();

                if (!lottoSoonShown && !_gameSession.Features.Contains(GameFeature.Hr3) && !_gamerSettings.HasSeen3hrPowerTooltip.Value)
                {
                    _gamerSettings.HasSeen3hrPowerTooltip.Value = true;

                    Show3HrPowerIntro();
                }
            }

            await _personalOffersService.TriggerOffer(TriggerType.QuestCompleted);

            // The awaited popups may outlive the controller, so the invite trigger runs only if it
            // is still alive.
            if (inviteFriendsAllowed && IsControllerAlive)
            {
                await _commandFactory.Get<InviteFriendsTriggerCommand>().Execute(this, InviteFriendsTrigger.BonusCollected);
            }
        }

        /// <summary>
        /// Callers show a `LottoPromoPopup` only when this command returns true, and it is
        /// cancelled through `StopToken`.
        /// </summary>
        private Task<bool> RequestLottoPromoPopup()
            => _commandFactory.Get<RequestPackageCommand>()
                .For<LottoPromoPopup>()
                .Execute(StopToken, ViewContext);

        /// <summary>
        /// Returns false when the lotto feature is off, the current bonus is itself the lotto, or
        /// `LottoReadyTime` is not strictly in the future. Consecutive days 1 to 3 show the "soon"
        /// variant with the day count, and day 0 shows "don't forget". Both branches return true
        /// even if the popup was not available, which still suppresses later follow-ups; any other
        /// day value returns false. For example, day 2 with a future ready time shows `AsSoon(2)`
        /// and returns true.
        /// </summary>
        private async Task<bool> ShowLottoSoon()
        {
            if (!_gameSession.Features.Contains(GameFeature.LottoBonus) ||
                _gameSession.BonusModel.BonusType == BonusType.LOTTO_BONUS ||
                !(_gameSession.BonusModel.LottoReadyTime > DateTime.UtcNow))
            {
                return false;
            }

            if (1 <= _gameSession.BonusModel.LottoConsecutiveDay && _gameSession.BonusModel.LottoConsecutiveDay <= 3)
            {
                var soonPopupLoaded = await RequestLottoPromoPopup();
                if (soonPopupLoaded)
                {
                    _analytics.TrackUI("/lotto-bonus/tooltip/");
                    _analytics.LogEvent(() => new LottoBonusToolTipEvent());

                    var view = new NullShowingBeahaviour();
                    using (ShowFadeForLotto())
                    {
                        LottoSoonPopupShowed();

                        await this.CreateAndShowPopup(
                            () => _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                                .AsSoon(_gameSession.BonusModel.LottoConsecutiveDay), this.ViewContext, view);
                    }
                }

                return true;
            }

            else if (_gameSession.BonusModel.LottoConsecutiveDay == 0)
            {
                if (await RequestLottoPromoPopup())
                {
                    var view = new NullShowingBeahaviour();
                    using (ShowFadeForLotto())
                    {
                        LottoSoonPopupShowed();

                        await this.CreateAndShowPopup(
                            () => _uiFactory.CreateAndInitialize<LottoPromoPopup>().AsDontForget(), this.ViewContext, view);
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// When the lotto is the ready bonus, a welcome popup is shown (first name only for
        /// Facebook logins) and nothing else. Otherwise, after login, a "new" promo is shown only
        /// if all of these hold: the player has experience or this is not a first login, it was not
        /// seen this session, it was seen fewer than 3 times, and the popup is available. The
        /// availability request runs last, only when the cheaper checks pass.
        /// </summary>
        public async Task ShowLottoIntroOrPromo(bool afterLogin)
        {
            if (_gameSession.BonusModel.BonusType == BonusType.LOTTO_BONUS
                && _gameSession.BonusModel.IsReady)
            {
                if (await RequestLottoPromoPopup())
                {
                    string name = null;
                    if (_gameSession.LoginMode == LoginMode.Facebook)
                    {
                        name = _gameSession.UserInfo.first_name;
                    }

                    _analytics.TrackUI("/lotto-bonus/welcome-popup/");
                    _analytics.LogEvent(() => new WelcomePopupEvent());

                    var view = new NullShowingBeahaviour();
                    using (ShowFadeForLotto())
                    {
                        await this.CreateAndShowPopup(_overlayFactory,
                            () => _uiFactory.CreateAndInitialize<LottoPromoPopup>()
                                .AsReady(name), this.ViewContext, view);
                    }
                }

                return;
            }

            if (afterLogin
                && (_gameSession.UserInfo.experience > 0 || !_gameSession.IsFirstLogin)
                && !_promoSettings.HasSeenLottoIntroInThisSession
                && _gamerSettings.TimesSeenLottoPromo.Value < 3
                && await RequestLottoPromoPopup())
            {
                // Marked as seen for the session before the mega check, so a ready mega bonus
                // consumes this session's chance without showing the popup.
                _promoSettings.HasSeenLottoIntroInThisSession = true;

                if (_gameSession.BonusModel.BonusType == BonusType.MEGA_BONUS
                    && _gameSession.BonusModel.IsReady)
                {
                    return;
                }

                // Counted only when actually shown; for example, a count of 2 becomes 3 here, and
                // from then on the `< 3` check blocks further promos.
                _gamerSettings.TimesSeenLottoPromo.Value++;

                var view = new NullShowingBeahaviour();
                using (ShowFadeForLotto())
                {
                    await this.CreateAndShowPopup(_overlayFactory,
                        () => _uiFactory.CreateAndInitialize<LottoPromoPopup>().AsNew(), this.ViewContext, view);
                }
            }
        }

        /// <summary>
        /// Skipped under the `Hr3` feature and while a bonus flow is busy. Otherwise it resumes on
        /// the game's context before reloading, because the bonus reload touches session and panel
        /// state.
        /// </summary>
        private async void OnPurchaseMade(IPayment payment, TransactionStatusResponse status)
        {
            if (_gameSession.Features.Contains(GameFeature.Hr3) ||
                _bonusBusyCounter > 0)
            {
                return;
            }

            await SwitchContext.To(_game);

            await ReloadBonusInfo();
        }

        /// <summary>
        /// The panel is redrawn only when a load succeeded; a failed load leaves the current
        /// display unchanged.
        /// </summary>
        private async Task ReloadBonusInfo()
        {
            var loaded = await LoadBonusInfo();
            if (loaded)
            {
                UpdateBonusState();
            }
        }

        /// <summary>
        /// Fetches hourly bonus info through a pipeline that retries with a popup when there is no
        /// internet and shows the generic error popup on `AppException`. A null result leaves the
        /// session untouched and returns false. On success the session is updated and the local
        /// bonus notification is rescheduled from the new model.
        /// </summary>
        private async Task<bool> LoadBonusInfo()
        {
            var bonusInfo = await Exec.AsyncBlock<SpecialBonusInfo>(() => _bonusApi.GetHourlyBonus())
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup<SpecialBonusInfo>(func, ViewContext, null, StopToken, null))
                .With(func => _executionStrategies.ExecuteOnException<AppException, SpecialBonusInfo>(func, ShowErrorPopup, null, null))
                .Build();

            if (bonusInfo != null)
            {
                _gameSession.UpdateBonus(bonusInfo);

                _localNotificationsScheduler.ScheduleBonusNotification(
                    _gameSession.BonusModel,
                    _gameSession.LoginMode,
                    _gameSession.UserInfo.first_name);

                return true;
            }

            return false;
        }

        /// <summary>
        /// During countdown this starts the timer, shows bonus and booster info and sets the timer
        /// state. In the ready state it hides all info and stays busy while the panel's ready
        /// animation is awaited. The timer-state argument is 0 once `LottoReadyTime` has passed and
        /// otherwise the consecutive lotto day, so a day-3 streak with a future ready time passes
        /// 3.
        /// </summary>
        private async void UpdateBonusState()
        {
            if (!_gameSession.BonusModel.IsReady)
            {
                RunBonusTimer();
                ShowBonusInfo();
                ShowBoosterInfo();

                Panel.SetTimerState(
                    _gameSession.BonusModel.BonusType,
                    _gameSession.BonusModel.Counter,
                    _gameSession.BonusModel.LottoReadyTime <= DateTime.UtcNow
                        ? 0
                        : _gameSession.BonusModel.LottoConsecutiveDay);
            }
            else
            {
                _bonusBusyCounter++;

                KillBonusTimer();
                HideBonusInfo();
                HideBoosterInfo();
                await Panel.SetBonusReady(_gameSession.BonusModel.BonusType);

                _bonusBusyCounter--;
            }
        }

        /// <summary>
        /// Any earlier timer is stopped first so only one countdown ticks; `UpdateBonusTimer` runs
        /// on each elapsed tick.
        /// </summary>
        private void RunBonusTimer()
        {
            KillBonusTimer();
            _bonusTimer = new GameTimer(0, 1000, Panel.FramePulse);
            _bonusTimer.Elapsed += UpdateBonusTimer;
        }

        /// <summary>
        /// Shows the time left until `ReadyTime`. Once the bonus becomes ready it hands over to
        /// `UpdateBonusState`, whose ready branch stops this timer.
        /// </summary>
        private void UpdateBonusTimer()
        {
            if (!_gameSession.BonusModel.IsReady)
                Panel.UpdateBonusTimer(_gameSession.BonusModel.ReadyTime - DateTime.Now);
            else
                UpdateBonusState();
        }

        /// <summary>
        /// Can be called repeatedly; the null check makes extra calls no-ops.
        /// </summary>
        private void KillBonusTimer()
        {
            if (_bonusTimer != null)
            {
                _bonusTimer.Stop();
                _bonusTimer = null;
            }
        }

        /// <summary>
        /// Used as the `AppException` handler in every request pipeline here.
        /// </summary>
        private Task ShowErrorPopup()
        {
            return this.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<GenericErrorPopup>());
        }

        /// <summary>
        /// Shown when the server reports the hourly bonus was already collected.
        /// </summary>
        private Task ShowAlreadyCollectedPopup()
        {
            return this.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<AlreadyCollectedPopup>().AsBonus());
        }

        /// <summary>
        /// Panel call that shows the 3-hour power tooltip intro, made once from
        /// `OnCoinsAnimationCompleted`.
        /// </summary>
        private void Show3HrPowerIntro()
        {
            Panel.ShowHrTooltipIntro_ShowElement();
        }

        /// <summary>
        /// Picks one display by priority. Boost-me wins when no bonanza is active, the upcoming
        /// bonus is a mega bonus and `BoostMeCoins` is enabled. Otherwise the first enabled of
        /// double-time promo, two white wedges, double-coins promo or `Hr3` selects the HR power
        /// button variant. If none apply, the slot is left as it is.
        /// </summary>
        private void ShowBonusInfo()
        {
            var isBoostMe = !_boostersService.IsBonanzaActive && _gameSession.IsMegaBonus &&
                            _gameSession.IsFeatureEnabled(GameFeature.BoostMeCoins);

            if (isBoostMe)
            {
                ShowBoostMe();
            }
            else if (_gameSession.Promotions.IsEnabled(GamePromotion.Promo_Hr_Double_Time))
            {
                Panel.EnableHrPowerButton(true);
                Panel.HrPower_Turbo();
            }
            else if (_gameSession.IsFeatureEnabled(GameFeature.TwoWhiteWedges))
            {
                Panel.EnableHrPowerButton(true);
                Panel.HrPower_TwoWhiteWedges();
            }
            else if (_gameSession.Promotions.IsEnabled(GamePromotion.HrDoubleCoins))
            {
                Panel.EnableHrPowerButton(true);
                Panel.HrPower_X2();
            }
            else if (_gameSession.IsFeatureEnabled(GameFeature.Hr3))
            {
                Panel.EnableHrPowerButton(true);
                Panel.HrPower_3hr();
            }
        }

        /// <summary>
        /// Only meaningful during countdown; hiding first clears any previous variant so the newly
        /// chosen one replaces it.
        /// </summary>
        private void TryShowBonusInfo()
        {
            if (_gameSession.BonusModel.IsReady) return;

            HideBonusInfo();
            ShowBonusInfo();
        }

        /// <summary>
        /// Resets every variant and tooltip, including boost-me, so the ready state starts from a
        /// blank slot.
        /// </summary>
        private void HideBonusInfo()
        {
            Panel.HrPower_Hide();
            Panel.EnableHrPowerButton(false);
            Panel.HideHrTooltipInfo();
            Panel.HrTooltipIntro_ShowEmpty();
            Panel.TwoWhiteWedgesTooltip_Default();
            HideBoostMe();
        }

        /// <summary>
        /// The guard makes the analytics hit and `BoostMeVisualStateChanged` fire once per showing.
        /// </summary>
        private void ShowBoostMe()
        {
            if (IsBoostMe) return;

            _analytics.TrackUI("/lobby/white-wedge-bonanza/boost-me/");

            IsBoostMe = true;
            Panel.ShowBoostMe(_gameSession.IsMegaBonus);
            BoostMeVisualStateChanged();
        }

        /// <summary>
        /// Mirrors `ShowBoostMe`'s guard, so hiding an already hidden offer raises no event.
        /// </summary>
        private void HideBoostMe()
        {
            if (!IsBoostMe) return;

            IsBoostMe = false;
            Panel.HideBoostMe(_gameSession.IsMegaBonus);
            BoostMeVisualStateChanged();
        }

        /// <summary>
        /// Formats the active booster's remaining time through `BoosterEx` and pushes it to the
        /// panel on each booster tick.
        /// </summary>
        private void ActiveBoosterOnTimerElapsed()
        {
            var timer = BoosterEx.GetYoursForString(_activeBooster);

            Panel.UpdateBoosterTimer(timer);
        }

        /// <summary>
        /// Detaches from the finished booster, then restores the regular bonus info if the
        /// countdown is still running.
        /// </summary>
        private void ActiveBoosterOnFinished()
        {
            _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished -= ActiveBoosterOnFinished;

            HideBoosterInfo();
            TryShowBonusInfo();
        }

        /// <summary>
        /// An active bonanza replaces boost-me and shows its booster info during countdown.
        /// Otherwise `TryShowBonusInfo` re-runs the priority chain, which may bring boost-me back.
        /// </summary>
        private void BoostersServiceOnBoostersChanged()
        {
            if (_boostersService.IsBonanzaActive)
            {
                HideBoostMe();

                if (!_gameSession.BonusModel.IsReady)
                {
                    ShowBoosterInfo();
                }
            }
            else
            {
                TryShowBonusInfo();
            }
        }

        /// <summary>
        /// Runs only while a bonanza is active. Handlers on the previous booster are detached
        /// before the current `BonanzaBooster` is fetched, so repeated calls never attach them
        /// twice or leave them on a stale booster.
        /// </summary>
        private void ShowBoosterInfo()
        {
            if (_boostersService.IsBonanzaActive)
            {
                if (_activeBooster != null)
                {
                    _activeBooster.TimerElapsed -= ActiveBoosterOnTimerElapsed;
                    _activeBooster.Finished -= ActiveBoosterOnFinished;
                }
                _activeBooster = _boostersService.Boosters.Get<BonanzaBooster>();
            }
            else
            {
                return;
            }

            Panel.ShowBoosterInfo(_boostersService.BonanzaMultiplier);

            _activeBooster.TimerElapsed += ActiveBoosterOnTimerElapsed;
            _activeBooster.Finished += ActiveBoosterOnFinished;
        }

        private void HideBoosterInfo()
        {
            Panel.HideBoosterInfo();
        }

        /// <summary>
        /// While boost-me is shown, opens the coins tab of the payment page and returns true once
        /// the command completes, so the click goes no further.
        /// </summary>
        private async Task<bool> TryOpenPaymentPageFromBoostMe()
        {
            if (IsBoostMe)
            {
                _analytics.TrackUI("/lobby/white-wedge-bonanza/boost-me/clicked/");
                await _commandFactory.Get<OpenPaymentPageCommand>()
                    .Execute(this,
                        TransactionSourceType.Bonus_Mega_BestValue_Coins,
                        ApplicationState.Game,
                        PaymentPageTabs.Coins);
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only raises the event; the listener is responsible for showing the tooltip.
        /// </summary>
        private bool TryShowBonanzaTooltip()
        {
            if (_boostersService.IsBonanzaActive)
            {
                ShowBonanzaTooltip();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gives a countdown click to boost-me first and then to the bonanza tooltip. It returns
        /// false when the bonus is ready, so ready clicks always reach the bonus flows.
        /// </summary>
        private async Task<bool> BonanzaShown()
        {
            if (_gameSession.BonusModel.IsReady)
            {
                return false;
            }

            if (await TryOpenPaymentPageFromBoostMe())
            {
                return true;
            }

            if (TryShowBonanzaTooltip())
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Handles purchases already held by the recover monitor, then checks the server for a
        /// pending mega bonus; each step is abandoned once `StopToken` is cancelled.
        /// </summary>
        public async Task RunPurchaseRecovery()
        {
            await ProcessRestoredPayments();

            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            await CheckMegaBonusRecovery();

            if (StopToken.IsCancellationRequested)
            {
                return;
            }
        }

        private async Task ProcessRestoredPayments()
        {
            // Set first so recovered purchases reported from now on are handled live by
            // `OnPaymentRecoverMonitorPurchaseRecovered`.
            _paymentRestoreAllowed = true;

            // Works on a snapshot, so the loop is unaffected if the monitor's collection changes
            // during the awaits.
            var recoverInfos = _paymentRecoverMonitor.PaymentRecoverInfos.ToArray();

            foreach (var recoverInfo in recoverInfos)
            {
                if (StopToken.IsCancellationRequested)
                {
                    break;
                }

                await ProcessPaymentRecoverInfo(recoverInfo);
            }
        }

        private async void OnPaymentRecoverMonitorPurchaseRecovered(PaymentRecoverInfo paymentRecoverInfo)
        {
            if (!_paymentRestoreAllowed)
            {
                return;
            }

            await ProcessPaymentRecoverInfo(paymentRecoverInfo);
        }

        /// <summary>
        /// Only the two bonus-pack page types are marked handled and trigger a mega bonus recovery
        /// check; other recovered payments are left untouched here.
        /// </summary>
        private async Task ProcessPaymentRecoverInfo(PaymentRecoverInfo paymentRecoverInfo)
        {
            switch ((PaymentPageType)paymentRecoverInfo.Status.paymentPageTypeId)
            {
                case PaymentPageType.HumanoidsBonusPack:
                case PaymentPageType.KawaiiBonusPack:
                    _paymentRecoverMonitor.Handle(paymentRecoverInfo);
                    await CheckMegaBonusRecovery();
                    break;
            }
        }

        /// <summary>
        /// When cancellation arrives while waiting for the semaphore, it returns without releasing,
        /// since the slot was never taken. An `AppException` from `NeedRecover` is logged and
        /// treated as nothing to recover. A pending recovery is confirmed by popup and then
        /// replayed as a restore. The `finally` releases the slot on every path after acquisition.
        /// </summary>
        private async Task CheckMegaBonusRecovery()
        {
            try
            {
                await _megaBonusRecoverySemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Payments, "MegaBonusRecover payment cancelled");
                return;
            }

            try
            {
                NeedRecoveryResponse recovery = null;

                try
                {
                    recovery = await _bonusApi.NeedRecover();
                }
                catch (AppException ex)
                {
                    Log.Error(LogCategory.Feature | LogCategory.Payments, "Error checking mega bonus respin recovery", ex);
                }

                if (recovery == null || !recovery.needRecover)
                {
                    return;
                }

                var bonusType = recovery.BonusType;

                // Resumes on the game's context before showing the popup and starting the bonus
                // controller.
                await SwitchContext.To(_game);

                var result = await ConfirmRestore(bonusType);
                if (result.IsCompleted)
                {
                    await PlayMegaBonus(bonusType, true);
                }
            }
            finally
            {
                _megaBonusRecoverySemaphore.Release();
            }
        }

        /// <summary>
        /// Uses the golden-spin line for `GOLDEN_SPIN` and the mega bonus line for every other
        /// type, appended after the purchase-confirmed line with CRLF. The popup can be closed by
        /// tapping the background, and only a completed result leads to the replay.
        /// </summary>
        private Task<OperationResult<Unit>> ConfirmRestore(BonusType bonusType)
        {
            var message = bonusType == BonusType.GOLDEN_SPIN
                ? AppResources.Popups_line_ClickToPlayGoldenSpin
                : AppResources.Popups_line_ClickToPlayMegaBonus;

            return
                this.CreateAndShowPopup(_overlayFactory,
                    () =>
                    {
                        var popup = _uiFactory.CreateAndInitialize<PaymentResultPopup>()
                            .AsSuccess(AppResources.Popups_title_SuccessEMark,
                                       AppResources.Popups_line_YouPurchaseIsConfirmed + "\r\n" +
                                       message,
                                       AppResources.Popups_btnName_SpinNow,
                                       CloseModes.CanCloseByTapBackground);

                        return popup;
                    });
        }

        /// <summary>
        /// Public way to cut a running hourly coin animation short; disposing an animator that is
        /// already null is a no-op.
        /// </summary>
        public void StopCoinsAnimation()
        {
            _specialBonusAnimator.DisposeIfNotNull();
        }

        /// <summary>
        /// Plays the panel's collection animation with its coin scene. After the first wait it
        /// raises the session balance to the server's value, and after the second it calls
        /// `OnCoinsAnimationCompleted`. Each wait is followed by an `IsDisposed` check so a stopped
        /// animation does no further work.
        /// </summary>
        class CoinsAnimation : ComplexSceneAnimation
        {
            private readonly BonusController _controller;
            private readonly BottomPanel _panel;
            private readonly BottomCoinsAnimationScene _scene;

            /// <summary>
            /// Null until `ProcessHourlyBonus` attaches a successful response; `OnDispose` uses it
            /// to decide whether to release the busy counter.
            /// </summary>
            public CollectHourlyBonusResponse BonusInfo;

            public CoinsAnimation(
                BonusController controller,
                BottomPanel panel,
                BottomCoinsAnimationScene scene)
            {
                _controller = controller;
                _panel = panel;
                _scene = scene;
            }

            protected override async void OnPlay()
            {
                _panel.AnimateBonusCollection();
                _panel.CoinsAnimation = _scene;

                await GameTimer.Wait(6800, CancellationToken.None, _panel.FramePulse);

                if (IsDisposed)
                {
                    return;
                }

                // `Math.Max` keeps a locally higher balance. A local 1000 with a server 1500
                // becomes 1500, while a local 2000 stays 2000.
                _controller._gameSession.Balance =
                    Math.Max(_controller._gameSession.Balance, BonusInfo.balance);

                await GameTimer.Wait(500, CancellationToken.None, _panel.FramePulse);

                if (!IsDisposed)
                {
                    _controller.OnCoinsAnimationCompleted();
                }
            }


            /// <summary>
            /// Detaches and disposes the scene. When a response is attached, it undoes the busy
            /// increment from `ProcessHourlyBonus` and applies the balance, so the coins land even
            /// if the animation was disposed early.
            /// </summary>
            protected override void OnDispose()
            {
                _panel.CoinsAnimation = null;
                _scene.Dispose();

                if (BonusInfo != null)
                {
                    _controller._bonusBusyCounter--;
                    _controller._gameSession.Balance =
                        Math.Max(_controller._gameSession.Balance, BonusInfo.balance);
                }
            }
        }

        /// <summary>
        /// Shows the flying-coins scene on the given canvas for the animation's lifetime: it is
        /// added with draw order -1 on play and removed immediately and disposed on dispose.
        /// </summary>
        class FlyingCoinsAnimation : ComplexSceneAnimation
        {
            private readonly SceneObject _canvas;
            private readonly UIControl _scene;

            public FlyingCoinsAnimation(SceneObject canvas, UIControl scene)
            {
                _canvas = canvas;
                _scene = scene;
            }

            protected override void OnPlay()
            {
                _scene.DrawOrder = -1;
                _canvas.AddChild(_scene);
            }

            protected override void OnDispose()
            {
                _canvas.RemoveChild(_scene, ComponentRemoveMode.Immediate);
                _scene.Dispose();
            }
        }

        /// <summary>
        /// The local functions are layers of the collect pipeline. They retry with a popup when
        /// there is no internet, show the already-collected popup and flag `tooEarlyCollected` for
        /// the `ApiResponseException` codes that registry recognises, and show the generic error
        /// popup for other `AppException`s. The re-read of bonus info is layered the same way
        /// without the already-collected step. The controller stays busy and an overlay is shown
        /// while the requests run.
        /// </summary>
        private async Task ProcessHourlyBonus()
        {
            var tooEarlyCollected = false;

            Task<CollectHourlyBonusResponse> CollectHourlyBonusApi() => _bonusApi.CollectHourlyBonus();

            Task<CollectHourlyBonusResponse> CollectHourlyBonusWithRetries(Func<Task<CollectHourlyBonusResponse>> func) =>
                _executionStrategies.RetryIfNoInternetWithPopup<CollectHourlyBonusResponse>(func, ViewContext, null, StopToken, null);

            Task<CollectHourlyBonusResponse> CollectHourlyBonusIfNotCollected(Func<Task<CollectHourlyBonusResponse>> func) =>
                _executionStrategies.ExecuteOnException<ApiResponseException, CollectHourlyBonusResponse>(
                    func,
                    async () =>
                    {
                        await ShowAlreadyCollectedPopup();
                        tooEarlyCollected = true;
                    },
                    ex => ServerErrorRegistry.IsBonusAlreadyCollectedError(ex.ErrorCode),
                    null);

            Task<CollectHourlyBonusResponse> CollectHourlyBonusWithErrorPopup(Func<Task<CollectHourlyBonusResponse>> func) =>
                _executionStrategies.ExecuteOnException<AppException, CollectHourlyBonusResponse>(func, ShowErrorPopup, null, null);

            Task<SpecialBonusInfo> GetHourlyBonusApi() => _bonusApi.GetHourlyBonus();

            Task<SpecialBonusInfo> GetHourlyBonusWithRetries(Func<Task<SpecialBonusInfo>> func) =>
                _executionStrategies.RetryIfNoInternetWithPopup<SpecialBonusInfo>(func, ViewContext, null, StopToken, null);

            Task<SpecialBonusInfo> GetHourlyBonus(Func<Task<SpecialBonusInfo>> func) =>
                _executionStrategies.ExecuteOnException<AppException, SpecialBonusInfo>(func, ShowErrorPopup, null, null);

            _bonusBusyCounter++;

            // The overlay covers only the network phase; the coin animation is started without
            // being awaited, so it keeps playing after the overlay closes.
            using (_overlayFactory.Show(ViewContext))
            {
                // Started before the collect request and awaited after it, so building the scenes
                // overlaps the network call.
                var coinsAnimationTask = PrepareCoinsAnimation();

                Log.Info(LogCategory.Feature | LogCategory.Api, "Collect Hourly Bonus");
                var collectResponse = await Exec.AsyncBlock<CollectHourlyBonusResponse>(CollectHourlyBonusApi)
                    .With(CollectHourlyBonusWithRetries)
                    .With(CollectHourlyBonusIfNotCollected)
                    .With(CollectHourlyBonusWithErrorPopup)
                    .Build();
                var coinsAnimationTuple = await coinsAnimationTask;

                if (collectResponse != null)
                {
                    Log.Info(LogCategory.Feature | LogCategory.Api, "Get hourly Bonus");
                    var hourlyInfo = await Exec.AsyncBlock<SpecialBonusInfo>(GetHourlyBonusApi)
                        .With(GetHourlyBonusWithRetries)
                        .With(GetHourlyBonus)
                        .Build();

                    // Prefers freshly fetched info and falls back to the `bonusInfo` carried in
                    // the collect response when that fetch returned null.
                    _gameSession.UpdateBonus(hourlyInfo ?? collectResponse.bonusInfo);

                    var coinsAnimation = coinsAnimationTuple.Item1;
                    var coinsScene = coinsAnimationTuple.Item2;

                    // Attaching the response is what lets `CoinsAnimation.OnDispose` release the
                    // busy counter and apply the balance.
                    coinsAnimation.BonusInfo = collectResponse;
                    coinsScene.SetCoins(collectResponse.bonusValue.Value);
                    _specialBonusAnimator.Play();

                    _localNotificationsScheduler.ScheduleBonusNotification(
                        _gameSession.BonusModel,
                        _gameSession.LoginMode,
                        _gameSession.UserInfo.first_name);
                }
                else
                {
                    // No coins to show: the prepared animation is dropped and the busy increment
                    // is undone here, because `BonusInfo` was never attached.
                    Log.Warn(LogCategory.Feature | LogCategory.Api, "\"Collect Hourly Bonus\" API returned empty result");
                    _specialBonusAnimator.DisposeIfNotNull();
                    _bonusBusyCounter--;
                }
            }

            // Checked after the overlay is closed, so the reload runs without the overlay.
            if (tooEarlyCollected)
            {
                Log.Warn("Tried to collect special bonus too early. Reloading info");
                await ReloadBonusInfo();
            }
        }

        /// <summary>
        /// Builds both animations inside `TaskUtils.Run`, then stores a new composite in
        /// `_specialBonusAnimator` with both as children. It returns the counter animation and the
        /// flying scene so the caller can attach the response and the coin amount before playing.
        /// </summary>
        private async Task<Tuple<CoinsAnimation, CoinsAnimationSceneBase>> PrepareCoinsAnimation()
        {
            CoinsAnimation coinsAnimation = null;
            Tuple<ComplexSceneAnimation, CoinsAnimationSceneBase> flyingCoinsAnimation = null;

            await TaskUtils.Run(() =>
            {
                coinsAnimation = GetSpecialBonusCoinsAnimation();
                flyingCoinsAnimation = GetSpecialBonusAnimation();
            }, CancellationToken.None);

            _specialBonusAnimator = new ComplexSceneAnimation();
            _specialBonusAnimator.Children.Add(coinsAnimation);
            _specialBonusAnimator.Children.Add(flyingCoinsAnimation.Item1);

            return new Tuple<CoinsAnimation, CoinsAnimationSceneBase>(coinsAnimation, flyingCoinsAnimation.Item2);
        }

        private CoinsAnimation GetSpecialBonusCoinsAnimation()
        {
            var scene = _uiFactory.CreateAndInitialize<BottomCoinsAnimationScene>();

            return new CoinsAnimation(this, Panel, scene);
        }

        /// <summary>
        /// The TRS variant of the coins scene is used when the session has TRS enabled; both
        /// variants are wrapped in a `FlyingCoinsAnimation` on the controller's canvas.
        /// </summary>
        private Tuple<ComplexSceneAnimation, CoinsAnimationSceneBase> GetSpecialBonusAnimation()
        {
            CoinsAnimationSceneBase scene;

            if (_gameSession.IsTrsEnabled)
            {
                scene = _uiFactory.CreateAndInitialize<CoinsAnimationTrsScene>();
            }
            else
            {
                scene = _uiFactory.CreateAndInitialize<CoinsAnimationScene>();
            }

            return new Tuple<ComplexSceneAnimation, CoinsAnimationSceneBase>(
                new FlyingCoinsAnimation(OldViewContextCanvas, scene),
                scene);
        }
    }
}
