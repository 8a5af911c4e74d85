/*
 * Drives the top bar shown over the lobby and over games. It builds the TopPanel view and wires
 * its buttons to popups and commands. It also keeps the balance, experience bar, connection icon,
 * inbox badge, piggy bank and personal-offer countdown in step with the services that raise change
 * events. OnInitialize creates the panel and the experience animator. OnStart attaches the panel,
 * subscribes to services and pushes their current state into the view, and OnStop detaches it,
 * unsubscribes and saves the balance last shown. Purchase recovery stays off until
 * RunPurchaseRecovery is first called. Recovered purchases, deeplinks and lucky-spin replays each
 * run one at a time behind their own single-slot async semaphore.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Evtero;
using Evtero.Ext;
using Nito.AsyncEx;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using Core.Controllers.Infra.Events;
using SYDENOR.Common.Network;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Friends;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.Arena.Payments.Controller;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Commands;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.LuckySpin.Controller;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Navigation;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Shared.Navigation.Events;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.OpenXPCapI;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Payments;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.Payments.Model;
using BRITEVEX.Shared.Payments.Results;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Payments.View;
using BRITEVEX.Shared.PersonalOffers.Controller;
using BRITEVEX.Shared.PersonalOffers.Model;
using BRITEVEX.Shared.PersonalOffers.Popup;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.PiggyBank.Service;
using BRITEVEX.Shared.Resources;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.TotalRewardsSocial;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using XLog;
using RemoteResources;
using Evtero.Ext.Utils;
using GameModel = BRITEVEX.Shared.Common.Model.GameModel;

namespace BRITEVEX.Arena.Panels
{
    using Game = Evtero.Game;
    /// <summary>
    /// PanelLocation and TrsService are set from outside and must be assigned before OnStart,
    /// because OnStartForTrs reads TrsService and several commands receive PanelLocation cast to
    /// ApplicationState.
    /// </summary>
    public class TopPanelController : ControllerBase
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("TopPanelController");

        private readonly UIFactory _uiFactory;
        private readonly ControllerFactory _controllerContext;
        private readonly IOverlayFactory _overlayFactory;
        private readonly GameSession _gameSession;
        private readonly LoyaltyService _loyaltyService;
        private readonly PaymentRecoverMonitor _paymentRecoverMonitor;
        private readonly CommandFactory _commandFactory;
        private readonly INetworkConnectionManager _networkConnectionManager;
        private readonly Lazy<IPiggyBankService> _piggyBankService;
        private readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
        private readonly PersonalOffersService _personalOffersService;
        private readonly GameIconViewModelBuilder _gameIconViewModelBuilder;
        private readonly GamerSettings _gamerSettings;
        private readonly IGalmeriaService _galmeriaService;
        private readonly AppSettings _settings;
        private readonly DeeplinkingService _deeplinkingService;
        private readonly RenvatraAnalytics _analytics;
        private readonly BoostersService _boostersService;
        
        /// <summary>
        /// Each semaphore has one slot, so a second caller waits until the first finishes. Every
        /// wait passes StopToken, so callers still queued when the controller stops get an
        /// OperationCanceledException instead of running.
        /// </summary>
        private readonly AsyncSemaphore _paymentRecoverySemaphore = new AsyncSemaphore(1);
        /// <summary>
        /// Keeps a lucky-spin replay from overlapping another one, whether it was started by
        /// RunPurchaseRecovery or by a ReplayBonus recovery.
        /// </summary>
        private readonly AsyncSemaphore _replayLuckySpinSemaphore = new AsyncSemaphore(1);
        /// <summary>
        /// Keeps deeplink handling from overlapping when DeeplinkAdded fires several times in a
        /// row.
        /// </summary>
        private readonly AsyncSemaphore _deeplinkProcessSemaphore = new AsyncSemaphore(1);

        private readonly Game _game;
        private readonly BalanceUpdater _balanceUpdater;

        /// <summary>
        /// Created only on the first OnStart and kept across stop/start cycles, so it is null until
        /// then; OnDispose checks for that.
        /// </summary>
        private ProgressAnimator _balanceAnimator;
        /// <summary>
        /// Created in OnInitialize from the current experience; each animation step calls
        /// InvalidateProgressInfo, which redraws the level bar.
        /// </summary>
        private ProgressAnimator _experienceAnimator;

        /// <summary>
        /// Starts as a no-op delegate so the panel's click lambda can call it safely even when
        /// nobody has subscribed through CoinsAction.
        /// </summary>
        private Action _coinsAction = () => { };

        private Action _backAction = () => { };

        /// <summary>
        /// Non-null only while a BuyPersonalOfferController popup is open. Offer changes that
        /// arrive during that time refresh the open popup instead of opening a second one.
        /// </summary>
        private BuyPersonalOfferController _activeBuyPersonalOfferController;

        /// <summary>
        /// The balance currently drawn on the panel, updated on every animation step. OnStop stores
        /// it in LastKnownBalance, so the next start can animate from what was last visible.
        /// </summary>
        private double _lastViewedBalance;

        /// <summary>
        /// Set only by RunPurchaseRecovery. Until then, ProcessRestoredPayments and
        /// PurchaseRecovered events do nothing, and RunPurchaseRecovery later reads the monitor's
        /// whole PaymentRecoverInfos list itself.
        /// </summary>
        private bool _paymentRestoreAllowed;

        /// <summary>
        /// Cast by underlying value to ApplicationState when passed to commands, so Lobby (0) and
        /// Game (1) map to whichever ApplicationState members hold those values. It also picks the
        /// analytics path prefix.
        /// </summary>
        public Location PanelLocation;

        public TopPanel Panel;

        public enum Location
        {
            Lobby,
            Game,
        }

        /// <summary>
        /// Both events add to and remove from the delegate fields, so every subscriber runs when
        /// the panel's button fires.
        /// </summary>
        public event Action CoinsAction
        {
            add { _coinsAction += value; }
            remove { _coinsAction -= value; }
        }

        public event Action BackAction
        {
            add { _backAction += value; }
            remove { _backAction -= value; }
        }

        /// <summary>
        /// Stores dependencies only; the panel and all subscriptions are created later in
        /// OnInitialize and OnStart. The lazy piggy bank service is first resolved in OnStart.
        /// </summary>
        public TopPanelController(Game game, RenvatraAnalytics analytics,
            UIFactory uiFactory, ControllerFactory controllerContext, IOverlayFactory overlayFactory,
            GameSession gameSession, LoyaltyService loyaltyService, PaymentRecoverMonitor paymentRecoverMonitor,
            CommandFactory commandFactory, IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
            INetworkConnectionManager networkConnectionManager, Lazy<IPiggyBankService> piggyBankService,
            PersonalOffersService personalOffersService, GameIconViewModelBuilder gameIconViewModelBuilder,
            GamerSettings gamerSettings, IGalmeriaService galmeriaService, AppSettings settings,
            DeeplinkingService deeplinkingService, BalanceUpdater balanceUpdater, 
            BoostersService boostersService)

        {
            _game = game;
            _analytics = analytics;
            _uiFactory = uiFactory;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _gameSession = gameSession;
            _loyaltyService = loyaltyService;
            _paymentRecoverMonitor = paymentRecoverMonitor;
            _commandFactory = commandFactory;
            _networkConnectionManager = networkConnectionManager;
            _piggyBankService = piggyBankService;
            _remoteResourceManager = remoteResourceManager;
            _personalOffersService = personalOffersService;
            _gameIconViewModelBuilder = gameIconViewModelBuilder;
            _gamerSettings = gamerSettings;
            _galmeriaService = galmeriaService;
            _settings = settings;
            _deeplinkingService = deeplinkingService;
            _balanceUpdater = balanceUpdater;
            _boostersService = boostersService;
        }

        /// <summary>
        /// Creates the panel and hooks up its click events once for the controller's lifetime;
        /// these hookups are not undone in OnStop.
        /// </summary>
        protected override void OnInitialize()
        {
            Panel = _uiFactory.CreateAndInitialize<TopPanel>();
            Panel.SettingsClicked += OnSettingsClicked;
            Panel.AboutClicked += OnAboutClicked;
            Panel.FriendsClicked += OnFriendsClicked;
            Panel.ConnectToFacebokClicked += OnConnectToFacebokClicked;
            Panel.RateUsClicked += OnRateUsClicked;
            Panel.InboxClicked += OnInboxClicked;
            // The lambdas read _coinsAction and _backAction at click time, so subscribers added
            // later through CoinsAction and BackAction are still called.
            Panel.CoinsClick += () => { _coinsAction(); };
            Panel.BackClicked += () => { _backAction(); };
            Panel.BuyCoinsClick += OnBuyCoinsClick;
            Panel.PiggyBankClick += OnPiggyBankClick;
            Panel.BuyPersonalOfferClick += OnBuyPersonalOfferClick;

            // The particle show and hide callbacks let the animator switch the progress particle
            // on and off around its animation.
            _experienceAnimator = new ProgressAnimator(Panel.FramePulse, _gameSession.Experience,
                InvalidateProgressInfo, () => Panel.ProgressContainer_ShowPaticle(), 
                () => Panel.ProgressContainer_HidePaticle());

            // The icon is set right away so it is correct before the first connection change
            // arrives.
            _networkConnectionManager.Changed += OnNetworkConnectionChanged;
            UpdateConnectionIndicatorState();
        }

        /// <summary>
        /// Pushes the current notification setting and unread count into the panel as if their
        /// change events had fired. OnStart calls this before subscribing, so the view starts out
        /// correct.
        /// </summary>
        public void SetupInbox()
        {
            OnNotificationsEnabledValueChanged(_settings.NotificationsEnabled.Value);
            OnUnreadMessagesChanged(_galmeriaService.UnreadMessages);
        }

        /// <summary>
        /// Puts the panel into a reduced state for free spins: it hides all elements, hides the
        /// inbox, resets the sale, level-up and double badges, clears the connection icon and hides
        /// the piggy day badge.
        /// </summary>
        public void HideForFreeSpins()
        {
            Panel.HideAll();
            Panel.ToggleInbox(false);
            Panel.SaleBt_Default();
            Panel.LuckyBow(true);
            Panel.ConnectionIcon_ShowEmpty();
            Panel.LevelUp_Default();
            Panel.DoubleSP_Default();

            Panel.PiggyDayBadge_HideElement();
        }

        private void OnNetworkConnectionChanged(NetworkConnection previous, NetworkConnection current)
        {
            UpdateConnectionIndicatorState();
        }

        /// <summary>
        /// When offline, the icon shows which link was last working. For example, Disconnected
        /// after a Wifi success shows the WiFi-not-connected icon, and an offline state with no
        /// earlier success shows the empty icon. Connection types not listed leave the icon as it
        /// is.
        /// </summary>
        private void UpdateConnectionIndicatorState()
        {
            switch (_networkConnectionManager.ConnectionType)
            {
                case NetworkConnection.None:
                case NetworkConnection.Disconnected:
                    switch (_networkConnectionManager.LastSucceededConnectionType)
                    {
                        case NetworkConnection.Cellular:
                            Panel.ConnectionIcon_Show3gNotConnected();
                            break;
                        case NetworkConnection.Wifi:
                            Panel.ConnectionIcon_ShowWiFiNotConnected();
                            break;
                        default:
                            Panel.ConnectionIcon_ShowEmpty();
                            break;
                    }
                    break;
                case NetworkConnection.Cellular:
                    Panel.ConnectionIcon_Show3gConnected();
                    break;
                case NetworkConnection.Wifi:
                    Panel.ConnectionIcon_ShowWiFiConnected();
                    break;
            }
        }

        public void ToggleConnectionIndicator(bool visible)
        {
            Panel.ToggleConnectionIcon(visible);
        }

        /// <summary>
        /// Builds the analytics path from location and feature flag. For example, in a game with
        /// the indication feature on, the path is "/game/buy-coins/mgap-indication/". It then opens
        /// the coins tab of the payment page with TopPanelButton as the source.
        /// </summary>
        private async void OnBuyCoinsClick()
        {
            var sub = PanelLocation == Location.Lobby ? "/lobby/" : "/game/";
            var location = sub + "buy-coins/";
            if (_gameSession.IsFeatureEnabled(GameFeature.PurchaseCoins_MGAP_Indication))
            {
                location += "mgap-indication/";
            }
            _analytics.TrackUI(location);
            _analytics.LogEvent(() => new LobbyBuyCoinsClickEvent());
            await _commandFactory.Get<OpenPaymentPageCommand>().Execute(this,
                TransactionSourceType.TopPanelButton, (ApplicationState)PanelLocation, PaymentPageTabs.Coins);
        }

        private async void OnPiggyBankClick()
        {
            // Opens the buy/break piggy bank flow for the current location; the two boolean
            // arguments are passed through unchanged.
            await _commandFactory.Get<BuyBreakPiggyBankCommand>().Execute(this,(ApplicationState)PanelLocation, true, false);
        }

        private void OnBuyPersonalOfferClick()
        {
            ShowPersonalOffer(true);
        }

        /// <summary>
        /// Runs when the service's active offer changes. It updates the panel countdown, using
        /// DateTime.MinValue when there is no offer, refreshes any open offer popup, then tries a
        /// forced show. The forced show returns early when a popup is already open.
        /// </summary>
        private Task OnPersonalOffersServiceActiveOfferChanged(PersonalOffer personalOffer)
        {
            Panel.UpdatePersonalOfferState(personalOffer?.EndTime ?? DateTime.MinValue);

            if (_activeBuyPersonalOfferController != null)
            {
                _activeBuyPersonalOfferController.RefreshOffer(personalOffer);
            }


            return ShowPersonalOffer(personalOffer, true);
        }

        /// <summary>
        /// Fire-and-forget wrapper used by the button click (forced) and by OnStart (not forced);
        /// it always reads the service's current ActiveOffer.
        /// </summary>
        private async void ShowPersonalOffer(bool force)
        {
            await ShowPersonalOffer(_personalOffersService.ActiveOffer, force);
        }

        /// <summary>
        /// The checks run in this order. An offer that is null or ends less than one second from
        /// now is ignored; for example, EndTime = now + 0.5 s returns here. Next, an open popup is
        /// refreshed in place. Finally, a non-forced call skips an offer already marked Shown.
        /// </summary>
        private async Task ShowPersonalOffer(PersonalOffer personalOffer, bool force)
        {
            if (personalOffer == null || personalOffer.EndTime < DateTime.Now.AddSeconds(1))
            {
                return;
            }
            if (_activeBuyPersonalOfferController != null)
            {
                _activeBuyPersonalOfferController.RefreshOffer(personalOffer);
                return;
            }

            if (!force && personalOffer.Shown)
            {
                return;
            }

            // Runs when the controller is created, so _activeBuyPersonalOfferController is set
            // before the popup appears. It also marks the offer Shown, so later non-forced calls
            // such as OnStart skip it.
            Action<BuyPersonalOfferController> customizeController = c =>
            {
                _activeBuyPersonalOfferController = c;
                c.PersonalOffer = personalOffer;
                personalOffer.Shown = true;
                c.PopupLocation = (ApplicationState)PanelLocation;
            };
            try
            {
                // Awaits until the popup finishes; the finally block clears the field whether the
                // popup completes, is cancelled or throws, so the next offer can open a new popup.
                await this.CreateAndAddController<BuyPersonalOfferController, double>(_controllerContext, _overlayFactory, customizeController);
            }
            finally
            {
                _activeBuyPersonalOfferController = null;
            }
        }

        /// <summary>
        /// Flips the model from pay-to-unlock to unlocked-by-pay and refreshes it. It then hands
        /// the ids of all available games that are still locked at the user's level and social
        /// status to the remote resource manager.
        /// </summary>
        private void OnGameUnlockedByPay(GameModel gameModel)
        {
            gameModel.IsPayToUnlock = false;
            gameModel.IsUnlockedByPay = true;
            gameModel.Refresh();

            var unlockedGames = _gameSession.Games.All.Where(g => g.IsAvailable && !g.IsUnlocked(_gameSession.UserInfo.level, _loyaltyService.SocialStatus)).ToList();
            var bundleIdsToActivate = unlockedGames.Select(r => r.GameId).ToList();
            _remoteResourceManager.ProcessNewUnlockedBundles(bundleIdsToActivate);
        }

        private void OnInboxClicked()
        {
            _galmeriaService.ShowInbox();
        }

        /// <summary>
        /// Opens the rate-us popup with ForceOpen set and errors not suppressed. The menu path is
        /// tracked only when the controller completes with a false result; a true or incomplete
        /// result tracks nothing.
        /// </summary>
        private async void OnRateUsClicked()
        {
            var result = await this.CreateAndAddController<RateUsController, bool>(_controllerContext, _overlayFactory,
                c =>
                {
                    c.ForceOpen = true;
                    c.SupressErrors = false;
                });

            if (result.IsCompleted && !result.Result)
            {
                _analytics.TrackUI("/menu/rate-us/");
            }
        }

        /// <summary>
        /// Opens social login with the current session's account info and a "top_panel" source.
        /// Only a completed result with non-null user info is tracked and sent up the controller
        /// tree as a LoginEvent.
        /// </summary>
        private async void OnConnectToFacebokClicked()
        {
            var result = await
                this.CreateAndAddController<SocialNetworkLoginController, SocialNetworkUserInfo>(_controllerContext,
                    _overlayFactory,
                    c =>
                    {
                        c.StandaloneAccountInfo = new AccountInfo(_gameSession.Session, _gameSession.UserInfo);
                        c.Source = "top_panel";
                    });
            
            if (result.IsCompleted && result.Result != null)
            {
                _analytics.TrackUI("/fconnect/from-top-panel/");
                DispatchBubblingEvent(new LoginEvent(result.Result));
            }
        }

        private async void OnFriendsClicked()
        {
            await this.CreateAndAddController<FriendsPopupController, Unit>(_controllerContext, _overlayFactory,
                customize: null);
        }

        /// <summary>
        /// Every subscription made here has a matching removal in OnStop, so repeated start/stop
        /// cycles do not stack handlers.
        /// </summary>
        protected override void OnStart()
        {
            Canvas.AddChild(Panel);
            _loyaltyService.Updated += OnLoyaltyServiceUpdated;
            _loyaltyService.StatusChanged += OnLoyaltyServiceStatusChanged;

            OnStartForTrs();

            Panel.LuckySpinOffer = _gameSession.IsFeatureEnabled(GameFeature.LuckySpinOffer);
            if (_gameSession.IsFeatureEnabled(GameFeature.PiggyBank_PiggyGaugeOnLobby))
            {
                Panel.ShowPiggyWithProgressContainer();
            }

            if (_balanceAnimator == null)
            {
                _lastViewedBalance = _gamerSettings.LastKnownBalance > 0 &&
                                     ( _gameSession.Balance - _gamerSettings.LastKnownBalance ).IsInsignificant(.01)
                    ? _gameSession.Balance
                    : _gamerSettings.LastKnownBalance;
                // Each animation step writes into _lastViewedBalance as well as the panel, so
                // stopping mid-animation saves the partly animated value.
                _balanceAnimator = new ProgressAnimator(Panel.FramePulse, _lastViewedBalance,
                    v =>
                    {
                        _lastViewedBalance = v;
                        Panel.SetBalance(v);
                    });
            }

            _balanceUpdater.BalanceChanged += BalanceUpdaterBalanceChanged;
            _gameSession.ExperienceChanged += GameSessionOnExperienceChanged;
            _gameSession.PiggyBank.BalanceChanging += GameSessionPiggyBankBalanceChanging;
            // First access to Value resolves the lazy piggy bank service here.
            _piggyBankService.Value.FullStateChanged += OnPiggyFullStateChanged;
            _piggyBankService.Value.GoalReached += OnPiggyBankServiceGoalReached;
            // Syncs the piggy particle state with a bank that is already full, because
            // FullStateChanged only reports later changes.
            if (_piggyBankService.Value.IsPiggyBankFull)
            {
                Panel.PiggyAnim_HideParticleZZZ();
            }

            _paymentRecoverMonitor.PurchaseRecovered += OnPaymentRecoverMonitorPurchaseRecovered;
            _personalOffersService.ActiveOfferChanged += OnPersonalOffersServiceActiveOfferChanged;

            Panel.SetBalance(_lastViewedBalance);
            // Starts a catch-up animation to the session balance, using the updater's standard
            // duration, when the shown balance differs from it by more than an insignificant
            // amount.
            if (!( _gameSession.Balance - _lastViewedBalance ).IsInsignificant(.01))
            {
                BalanceUpdaterBalanceChanged(_balanceUpdater.Duration);
            }


            InvalidateProgressInfo(_gameSession.Experience);

            // Not forced, so an offer already shown is not reopened on every start, while a new
            // unshown offer is.
            ShowPersonalOffer(false);
            Panel.UpdatePersonalOfferState(_personalOffersService.ActiveOffer?.EndTime ?? DateTime.MinValue);

            // Does nothing until RunPurchaseRecovery has enabled recovery; after that, each start
            // processes the monitor's pending infos again.
            ProcessRestoredPayments();

            SetupInbox();
            _galmeriaService.IsInboxEnabledChanged += OnIsInboxEnabledChanged;
            _galmeriaService.UnreadMessagesChanged += OnUnreadMessagesChanged;
            _settings.NotificationsEnabled.ValueChanged += OnNotificationsEnabledValueChanged;
            // Runs after the handlers are attached, so any unread-count or enabled change caused
            // by the refresh reaches the panel.
            _galmeriaService.RefreshInbox();

            _deeplinkingService.DeeplinkAdded += OnDeeplinkAdded;
        }

        /// <summary>
        /// Animates from the value currently shown to the session balance over the given duration;
        /// the updater supplies the duration.
        /// </summary>
        private void BalanceUpdaterBalanceChanged(int duration)
        {
            _balanceAnimator.Animate(_gameSession.Balance, duration);
        }

        /// <summary>
        /// Waits for the single deeplink slot. If the controller stops while waiting, it only logs
        /// and returns without releasing, since no slot was taken. A free-spins result is sent up
        /// the controller tree as CollectFreeSpinsEvent with its amount.
        /// </summary>
        private async void OnDeeplinkAdded()
        {
            try
            {
                await _deeplinkProcessSemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Deep linking cancelled");
                return;
            }

            try
            {
                var result = await _commandFactory.Get<ProcessDeeplinksCommand>().Execute(this);
                if (result.Type == DeeplinkResultType.CollectFreeSpins) {
                    DispatchBubblingEvent(new CollectFreeSpinsEvent(result.FreeSpinsAmount));
                }
            }
            finally
            {
                _deeplinkProcessSemaphore.Release();
            }
        }

        /// <summary>
        /// Applies tier-based unlocks for the new social status. It then sends the ids of
        /// available, non-embedded games that are still locked at the user's level and status to
        /// the remote resource manager, and refreshes the TRS view.
        /// </summary>
        private void OnLoyaltyServiceUpdated()
        {
            var status = _loyaltyService.SocialStatus;
            _gameSession.Games.UpdateUnlockByTier(status);

            var unlockedGames = _gameSession.Games.All.Where(g =>
                g.IsAvailable &&
                !g.IsEmbedded &&
                !g.IsUnlocked(_gameSession.UserInfo.level, status)).ToList();

            var bundleIdsToActivate = unlockedGames.Select(r => r.GameId).ToList();

            _remoteResourceManager.ProcessNewUnlockedBundles(bundleIdsToActivate);
            OnLoyaltyServiceUpdatedForTrs();
        }

        private void OnLoyaltyServiceStatusChanged(LoyaltyStatus oldStatus, LoyaltyStatus newStatus)
        {
            OnLoyaltyServiceStatusChangedForTrs();
        }

        /// <summary>
        /// Re-evaluates inbox visibility. GetValueOrDefault(false) treats a notification setting
        /// with no value as disabled.
        /// </summary>
        private void OnIsInboxEnabledChanged(bool enabled)
        {
            OnNotificationsEnabledValueChanged(_settings.NotificationsEnabled.GetValueOrDefault(false));
        }

        private void OnUnreadMessagesChanged(int count)
        {
            Panel.UpdateInbox(count);
        }

        /// <summary>
        /// The inbox shows only when the service is supported, the inbox is enabled and
        /// notifications are on; if any one is false, it is hidden.
        /// </summary>
        private void OnNotificationsEnabledValueChanged(bool enabled)
        {
            Panel.ToggleInbox(_galmeriaService.Supported && _galmeriaService.IsInboxEnabled && enabled);
        }

        /// <summary>
        /// Refreshes the bank, then opens the break popup bound to this panel. A positive completed
        /// result is added to the session balance, and the bank is refreshed again while an overlay
        /// covers the view; disposing the overlay removes it after the refresh.
        /// </summary>
        private async void OnPiggyBankServiceGoalReached(double goal)
        {
            await _piggyBankService.Value.RefreshPiggyBank();
            var result = await this.CreateAndAddController<BuyBreakPiggyBankFromPanelController, double>(
                _controllerContext,
                customize: c => c.TopPanel = Panel);
            if (result.IsCompleted && result.Result > 0)
            {
                _gameSession.Balance += result.Result;
                using (_overlayFactory.Show(ViewContext))
                {
                    await _piggyBankService.Value.RefreshPiggyBank();
                }
            }
        }

        /// <summary>
        /// Shows the profile avatar at the panel's avatar size when a social profile exists;
        /// otherwise shows the default social connect button.
        /// </summary>
        public void SetupSocialButton()
        {
            if (_gameSession.SocialNetworkProfile != null)
            {
                Panel.SetAvatarUri(_gameSession.SocialNetworkProfile.GetAvatarUri(Panel.AvatarSize));
                Panel.UserButton_ShowUserPicture();
            }
            else
            {
                Panel.UserButton_ShowFacebookNormal();
            }
        }

        private void GameSessionOnExperienceChanged()
        {
            // Uses a fixed duration of 1250 instead of the balance updater's duration.
            _experienceAnimator.Animate(_gameSession.Experience, 1250);
        }

        private void GameSessionPiggyBankBalanceChanging()
        {
            Panel.PiggyAnim_ShowPaticle();
        }

        private void OnPiggyFullStateChanged(bool isFull)
        {
            if (isFull)
            {
                Panel.PiggyAnim_HideParticleZZZ();
            }
            else
            {
                Panel.PiggyAnim_HidePaticle();
            }
        }

        /// <summary>
        /// Removes the panel with NoDispose so the same instance can be added again on the next
        /// start; the panel is disposed only in OnDispose.
        /// </summary>
        protected override void OnStop()
        {
            Canvas.RemoveChild(Panel, ComponentRemoveMode.NoDispose);
            _loyaltyService.Updated -= OnLoyaltyServiceUpdated;
            _loyaltyService.StatusChanged -= OnLoyaltyServiceStatusChanged;

            OnStopForTrs();


            _balanceUpdater.BalanceChanged -= BalanceUpdaterBalanceChanged;
            _gameSession.ExperienceChanged -= GameSessionOnExperienceChanged;
            _gameSession.PiggyBank.BalanceChanging -= GameSessionPiggyBankBalanceChanging;
            _piggyBankService.Value.GoalReached -= OnPiggyBankServiceGoalReached;
            _piggyBankService.Value.FullStateChanged -= OnPiggyFullStateChanged;

            _paymentRecoverMonitor.PurchaseRecovered -= OnPaymentRecoverMonitorPurchaseRecovered;
            _personalOffersService.ActiveOfferChanged -= OnPersonalOffersServiceActiveOfferChanged;

            // Saves the balance as displayed, not the session balance, so the next first start can
            // animate from what the user last saw.
            _gamerSettings.LastKnownBalance = _lastViewedBalance;
            _networkConnectionManager.Changed -= OnNetworkConnectionChanged;
            _galmeriaService.IsInboxEnabledChanged -= OnIsInboxEnabledChanged;
            _galmeriaService.UnreadMessagesChanged -= OnUnreadMessagesChanged;
            _settings.NotificationsEnabled.ValueChanged -= OnNotificationsEnabledValueChanged;

            _deeplinkingService.DeeplinkAdded -= OnDeeplinkAdded;
        }

        protected override void OnDispose()
        {
            // Null when the controller was disposed without ever being started.
            if (_balanceAnimator != null)
            {
                _balanceAnimator.Dispose();
            }
            _experienceAnimator.Dispose();
            Panel.Dispose();
        }

        /// <summary>
        /// Tracks the about page only after the popup has closed.
        /// </summary>
        private async void OnAboutClicked()
        {
            await this.CreateAndAddController<AboutPopupController, Unit>(_controllerContext, _overlayFactory,
                customize: null);
            _analytics.TrackUI("/menu/about/");
        }

        private async void OnSettingsClicked()
        {
            await this.CreateAndAddController<SettingsPopupController, Unit>(_controllerContext, _overlayFactory,
                customize: null);
        }

        /// <summary>
        /// The classic room gets a back button; every other room gets the lobby button.
        /// </summary>
        public void ShowBackButton(ArenaRoom room)
        {
            if (room == ArenaRoom.Classic)
            {
                Panel.UserButton_ShowBackButton();
            }
            else
            {
                Panel.UserButton_ShowLobbyButton();
            }
        }

        /// <summary>
        /// Shows the back or lobby button, then waits for one BackClicked, after which it cancels
        /// the shared token source so other work tied to it stops. External cancellation is only
        /// logged. Either way, the finally block restores the social button and the connection
        /// icon.
        /// </summary>
        public async void ShowBackButton(CancellationTokenSource tokenSource, ArenaRoom room)
        {
            try
            {
                ShowBackButton( room );
                await TaskUtils.FromEvent((Action s) => Panel.BackClicked += s, s => Panel.BackClicked -= s, tokenSource.Token);
                tokenSource.Cancel();
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Cancel Back button click");
            }
            finally
            {
                SetupSocialButton();
                ToggleConnectionIndicator( true );
            }
        }

        public FreeSpinIndicator FreeSpinIndicator { get { return Panel.FreeSpinIndicator; } }

        /// <summary>
        /// Fire-and-forget from OnStart; it is a no-op before RunPurchaseRecovery has run once.
        /// </summary>
        private async void ProcessRestoredPayments()
        {
            if (_paymentRestoreAllowed)
            {
                await RunPurchaseRecovery();
            }
        }

        /// <summary>
        /// Sets the flag first so that PurchaseRecovered events arriving during the loop are also
        /// handled. It copies the list with ToArray, so changes to the monitor's collection while
        /// popups are awaited do not affect the loop. It replays the lucky bonus once at the end.
        /// </summary>
        public async Task RunPurchaseRecovery()
        {
            _paymentRestoreAllowed = true;

            var paymentRecoverInfos = _paymentRecoverMonitor.PaymentRecoverInfos.ToArray();
            foreach (var paymentRecoverInfo in paymentRecoverInfos)
            {
                await ProcessPaymentRecoverInfoSuccessively(paymentRecoverInfo);
            }
            await ReplayLuckyBonus();
        }

        /// <summary>
        /// Live recovery events go through the same semaphore as the startup loop, so their popups
        /// queue instead of overlapping.
        /// </summary>
        private async void OnPaymentRecoverMonitorPurchaseRecovered(PaymentRecoverInfo paymentRecoverInfo)
        {
            if (_paymentRestoreAllowed)
             {
                await ProcessPaymentRecoverInfoSuccessively(paymentRecoverInfo);
             }
        }

        /// <summary>
        /// Launches the game of a recovered second-chance purchase directly, not in free-spins
        /// mode.
        /// </summary>
        private async void ReplayBonusRecovery(GameModel model)
        {
            var icon = _gameIconViewModelBuilder.Build(model);

            await
                this.CreateAndAddController<GameLaunchController, Unit>(_controllerContext, _overlayFactory,
                    c =>
                    {
                        c.Game = icon;
                        c.IsFreeSpinsMode = false;
                        c.LaunchSource = GameLaunchSource.Direct;
                    });
        }

        /// <summary>
        /// Registers the booster from the recovered purchase details, with skuId cast to
        /// BoosterTypes and duration truncated to int. It then opens the boosters tab of the
        /// payment page in the lobby.
        /// </summary>
        private async void ReplayBoostersRecovery(PaymentRecoverInfo paymentRecoverInfo)
        {
            var boostInfo = paymentRecoverInfo.Status.purchaseSpecificInfo;
            _boostersService.AddBooster((BoosterTypes) paymentRecoverInfo.Status.skuId, boostInfo.multiplier, (int)boostInfo.duration,
                boostInfo.levelLastDigit);
            await _commandFactory.Get<OpenPaymentPageCommand>().Execute(this, TransactionSourceType.BoosterRecovery, ApplicationState.Lobby, PaymentPageTabs.Boosters);
        }

        /// <summary>
        /// Serializes recovery: each info waits for the slot, and one cancelled by StopToken is
        /// logged and skipped without releasing a slot it never took.
        /// </summary>
        private async Task ProcessPaymentRecoverInfoSuccessively(PaymentRecoverInfo paymentRecoverInfo)
        {
            try
            {
                await _paymentRecoverySemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature | LogCategory.Payments, "Cancel payment recovery");
                return;
            }

            try
            {
                await ProcessPaymentRecoverInfo(paymentRecoverInfo);
            }
            finally
            {
                _paymentRecoverySemaphore.Release();
            }
        }

        /// <summary>
        /// Builds the confirmation text from the page type and then lets the payment type override
        /// it. It shows the success popup on the game context and marks the info handled after the
        /// popup returns. It then applies the purchase's effect on balance, games, second-chance
        /// bonus or boosters.
        /// </summary>
        private async Task ProcessPaymentRecoverInfo(PaymentRecoverInfo paymentRecoverInfo)
        {
            string message;
            string button = AppResources.Popups_btnName_Ok;
            CloseModes closeMode = CloseModes.All;

            switch ((PaymentPageType)paymentRecoverInfo.Status.paymentPageTypeId)
            {
                // These return before Handle is called, so the monitor is never told they were
                // processed.
                case PaymentPageType.GrindPackage:
                case PaymentPageType.UltimateGrind:
                    //Nothing to do for these
                    return;
                // The three resource lines are joined with CRLF and formatted with the cost and
                // the comma-separated coins added.
                case PaymentPageType.Coins:
                    message =
                        string.Format(
CultureInfo.InvariantCulture,
                            string.Concat(AppResources.Popups_line_YourPurchaseCostIsConfirmed, "\r\n",AppResources.Popups_line_YourBalanceCredited, "\r\n", AppResources.Popups_line_WithCoins), paymentRecoverInfo.Status.cost,
                            paymentRecoverInfo.Status.purchaseSpecificInfo.coinsAdded.ToCommaSeparatedString());
                    break;
                case PaymentPageType.Game:
                    var game = _gameSession.Games.GetById(paymentRecoverInfo.Status.purchaseSpecificInfo.gameSubId);
                    // game?.Name gives null for an unknown game id, which string.Format renders as
                    // an empty string.
                    message =
                        string.Format(
CultureInfo.InvariantCulture,
                            string.Concat(AppResources.Popups_line_YourPurchaseCostIsConfirmed, "\r\n",AppResources.Popups_line_IsNow, "\r\n", AppResources.Popups_line_Unlocked), paymentRecoverInfo.Status.cost, game?.Name);
                    break;
                case PaymentPageType.SecondChanceBonus:
                    message =
                        string.Format(
CultureInfo.InvariantCulture,
                            string.Concat(AppResources.Popups_line_YourPurchaseCostIsConfirmed, "\r\n",AppResources.Popups_line_ClickStart, "\r\n", AppResources.Popups_line_2ndChanceBonus), paymentRecoverInfo.Status.cost);
                    button = AppResources.Popups_btnName_Start;
                    break;
                case PaymentPageType.Piggy:
                    message =
                        string.Format(
CultureInfo.InvariantCulture,
                            AppResources.Popups_line_PiggyPurchaseConfirmed + "\r\n" + AppResources.Popups_line_BalanceWasUpdated,
                            paymentRecoverInfo.Status.purchaseSpecificInfo.coinsAdded.ToCommaSeparatedString());
                    button = AppResources.Popups_btnName_Ok;
                    break;
                // Marked handled at once with no popup; the replay itself goes through
                // ReplayLuckyBonus and its semaphore.
                case PaymentPageType.ReplayBonus:
                    _paymentRecoverMonitor.Handle(paymentRecoverInfo);

                    await ReplayLuckyBonus();
                    return;
                default:
                    message =
                        string.Format(AppResources.Popups_line_YourPurchaseCostIsConfirmed + "\r\n" + AppResources.Popups_line_Enjoy,
                            paymentRecoverInfo.Status.cost);
                    break;
            }
            // Bonanza and level-blast payments replace whatever message the page type produced,
            // show a Start button and use the HideFirst close mode.
            switch (paymentRecoverInfo.Payment.PaymentType)
            {
                case PaymentType.BonanzaBonus:
                    message = string.Format(AppResources.Popup_line_YourPurchaseBonanza, paymentRecoverInfo.Status.cost.ToCommaSeparatedStringWithFractional());
                    button = AppResources.Popups_btnName_Start;
                    closeMode = CloseModes.HideFirst;
                    break;
                case PaymentType.LevelBlastBonus:
                    message = string.Format(AppResources.Popup_line_YourPurchaseLevelBlast, paymentRecoverInfo.Status.cost.ToCommaSeparatedStringWithFractional());
                    button = AppResources.Popups_btnName_Start;
                    closeMode = CloseModes.HideFirst;
                    break;
            }

            // Moves back to the game's context before creating the popup, since the await chain
            // may have resumed elsewhere.
            await Evtero.SwitchContext.To(_game);
            var result = await this.CreateAndShowPopup(_overlayFactory,
                () => _uiFactory.CreateAndInitialize<PaymentResultPopup>().AsSuccess(AppResources.Popups_title_SuccessEMark, message, button, closeMode).With(popup =>
                {
                    popup.Enabled = true;
                    // Only coin purchases animate the balance from inside the popup, pushing the
                    // server's currentBalance through the balance updater over the popup's
                    // animation duration.
                    if (paymentRecoverInfo.Status.paymentPageTypeId == (int) PaymentPageType.Coins)
                    {
                        popup.EnableCoinsAnimation();
                        popup.RunUpdateBalance =
                            () =>
                                _balanceUpdater.UpdateBalance( paymentRecoverInfo.Status.purchaseSpecificInfo.currentBalance, popup.BalanceAnimDuration );
                    }
                }), null, new NullShowingBeahaviour());
            _paymentRecoverMonitor.Handle(paymentRecoverInfo);
            // Coins sets the balance to the server's absolute value: currentBalance 5000 gives
            // 5000 whatever it was before. Piggy adds a delta: coinsAdded 300 on 1000 gives 1300.
            // The piggy bank is refreshed afterwards.
            switch ((PaymentPageType) paymentRecoverInfo.Status.paymentPageTypeId)
            {
                case PaymentPageType.Coins:
                    _gameSession.Balance = paymentRecoverInfo.Status.purchaseSpecificInfo.currentBalance;
                    break;
                case PaymentPageType.Piggy:
                    _gameSession.Balance += paymentRecoverInfo.Status.purchaseSpecificInfo.coinsAdded;
                    await _piggyBankService.Value.RefreshPiggyBank(); //To have coins added
                    break;
                case PaymentPageType.Game:
                    var game = _gameSession.Games.GetById(paymentRecoverInfo.Status.purchaseSpecificInfo.gameSubId);
                    if (game != null)
                    {
                        OnGameUnlockedByPay(game);
                    }
                    break;
                case PaymentPageType.SecondChanceBonus:
                    var bonusGame = _gameSession.Games.GetById(paymentRecoverInfo.Status.purchaseSpecificInfo.gameSubId);
                    if (bonusGame != null)
                    {
                        ReplayBonusRecovery(bonusGame);
                    }
                    break;
                case PaymentPageType.GoahBooster:
                    // Boosters are replayed only when the popup returned a completed result.
                    if (result.IsCompleted)
                    {
                        ReplayBoostersRecovery(paymentRecoverInfo);
                    }
                    break;
            }
        }

        /// <summary>
        /// Waits for the single replay slot, then checks IsControllerAlive, because the wait can
        /// outlast the controller. The amount is added to the balance only when the spin was not
        /// already collected.
        /// </summary>
        private async Task ReplayLuckyBonus()
        {
            try
            {
                await _replayLuckySpinSemaphore.WaitAsync(StopToken);
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Feature, "Cancel replay lucky bonus");
                return;
            }

            try
            {
                if (IsControllerAlive)
                {
                    var result = await
                        _commandFactory.Get<OpenLuckySpinCommand>()
                            .Execute(this, true, (ApplicationState)PanelLocation, 0, string.Empty, null, null);
                    if (!result.AlreadyCollected)
                    {
                        _gameSession.Balance += result.Amount;
                    }
                }
            }
            finally
            {
                _replayLuckySpinSemaphore.Release        ();
            }
        }

        /// <summary>
        /// Maps experience between the previous and next level thresholds to a fraction clamped to
        /// 0..1. For example, min 1000, max 2000 and current 1500 give 0.5, and current 2500 clamps
        /// to 1.
        /// </summary>
        private void InvalidateProgressInfo(double current)
        {
            var min = _gameSession.UserInfo.prev_level_experience;
            var max = _gameSession.UserInfo.next_level_experience;
            var level = _gameSession.UserInfo.level;
            var fraction = MathHelper.Clamp((float)((current - min) / (max - min)), 0, 1);

            Panel.UpdateProgressInfo(fraction, level);
            Panel.InvalidateOpenXpTooltip(current, max, level);
        }

        /// <summary>
        /// Assigned from outside; OnStartForTrs, OnStopForTrs and the loyalty handlers read it, so
        /// it must be set before the first start.
        /// </summary>
        public TrsService TrsService { get; set; }

        /// <summary>
        /// When enabled, it listens for status clicks and applies the social view, showing
        /// maintenance if either service reports it. It opens the tier-up widget immediately when
        /// the service is initialized, otherwise once OneRewardInitialized fires. When disabled, it
        /// shows the gray status button.
        /// </summary>
        public void OnStartForTrs()
        {
            if(TrsService.Enabled)
            {
                Panel.StatusClicked += OnStatusClicked;
                Panel.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, _loyaltyService.IsMaintenance || TrsService.IsMaintenance);
                if (TrsService.Initialized)
                {
                    OnOneRewardInitialized();
                }
                else
                {
                    TrsService.OneRewardInitialized += OnOneRewardInitialized;
                }
            }
            else
            {
                Panel.CoinsIcon_ShowGrayStatusButton();
            }
        }

        /// <summary>
        /// Undoes the enabled-path subscriptions from OnStartForTrs, and also removes the loyalty
        /// Updated handler.
        /// </summary>
        public void OnStopForTrs()
        {
            if(TrsService.Enabled)
            {
                Panel.StatusClicked -= OnStatusClicked;
                _loyaltyService.Updated -= OnLoyaltyServiceUpdated;
                TrsService.OneRewardInitialized -= OnOneRewardInitialized;
            }
        }

        /// <summary>
        /// Logs the widget event, then shows the maintenance popup when either service is in
        /// maintenance, otherwise opens the reward widget.
        /// </summary>
        private async void OnStatusClicked()
        {
            _analytics.LogEvent(()=>new TrsWidgetLoadEvent());
            if (_loyaltyService.IsMaintenance || TrsService.IsMaintenance)
            {
                await this.CreateAndShowPopup(_overlayFactory, () => _uiFactory.CreateAndInitialize<MaintenanceWithTitlePopup>());
            }
            else
            {
                await _commandFactory.Get<OpenOneRewardWidgetCommand>().Execute(this);
            }
        }

        private void OnLoyaltyServiceUpdatedForTrs()
        {
            if(TrsService.Enabled)
            {
                Panel.ApplyTotalRewardsSocialView(_loyaltyService.SocialStatus, _loyaltyService.IsMaintenance || TrsService.IsMaintenance);
            }
        }

        /// <summary>
        /// Returns to the game context and checks that the controller is still alive, since the
        /// status change can arrive after the controller has stopped.
        /// </summary>
        private async void OnLoyaltyServiceStatusChangedForTrs()
        {
            await Evtero.SwitchContext.To(_game);
            if (IsControllerAlive)
            {
                await _commandFactory.Get<OpenOneRewardWidgetIfTierUpCommand>().Execute(this, true);
            }
        }

        /// <summary>
        /// Can run from a service event after this controller stopped, so it returns to the game
        /// context and opens the widget only while alive.
        /// </summary>
        private async void OnOneRewardInitialized()
        {
            await Evtero.SwitchContext.To(_game);
            if (IsControllerAlive)
            {
                await _commandFactory.Get<OpenOneRewardWidgetIfTierUpCommand>().Execute(this, true);
            }
        }
    }
}
