/*
 * Drives the SlotoCards bottom icon, which is gated by a segment feature flag. On start it
 * subscribes to album-iteration events and fetches the album status to pick dynamic icon art. It
 * then wires card-receipt and click events and dispatches the view as available. For users above
 * level 1 it waits for the popup assets first. Next it runs the hero-game and shiny-wand fetches
 * in parallel, and only then adds the reset timer, enables the button and attaches a new-badge
 * child controller. The count badge equals activatable hero games plus the shiny wand amount, and
 * it is recomputed whenever either source changes. After each await, IsControllerAlive guards
 * against a stop that happened during the wait.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Core.Controllers.Infra.Events;
using EventBus;
using EventBus.Extensions;
using EventBus.Extensions.RemoteApi;
using Linq.Extras;
using Evtero;
using Evtero.Ext;
using SYDENOR.Common;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Time;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Features.Events;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Model;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon.SlotoCards.Service;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.Panels.Bottom.Icons.Views;
using BRITEVEX.Arena.UiConfigurations.Settings;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.EventBusExtensions.Commands;
using SM.HeroGameCore.Api.Model;
using SM.HeroGameCore.Api.Parameters;
using SM.Localization.API.PluralText;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using SM.Segmentation.API;
using BRITEVEX.Shared.Collectibles.Event;
using BRITEVEX.Shared.SlotoClub.UI.Interfaces;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Events;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;
using BRITEVEX.SlotoCards.Settings;
using BRITEVEX.SlotoCardsV2.API.AlbumInfo;
using BRITEVEX.SlotoCardsV2.API.Model;
using XLog;

namespace BRITEVEX.Arena.Panels.Bottom.Icons
{
    public class SlotoCardsIconController : BottomIconControllerBase
    {
        /// <summary>
        /// Template key handed to the plural text resolver for the day wording in the timer label.
        /// </summary>
        private const string PluralDayTemplate = "plural_day_{0}";

        private static readonly Logger Log = LogManager.Default.GetLogger("SlotoCardsIconController");

        /// <summary>
        /// Replaced by AddExpirationTimer and set to null by ResetTimer, which checks for null
        /// before use.
        /// </summary>
        private CountDownTimer _timer = new CountDownTimer();

        private SlotoCardsIconView _slotoCardsIconView;

        private readonly IPluralTextResolver _pluralDayTextResolver;
        private readonly UIFactory _uiFactory;
        private readonly IEventBusService _eventBus;
        private readonly ICollectiblesService _collectiblesService;
        private readonly IAceMiniGameApi _aceMiniGameApi;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly SlotoCardsGamerSettings _slotoCardsGamerSettings;
        private readonly IControllerFactory _controllerFactory;
        private readonly IFeatureProvider _featureProvider;
        private readonly GenericCommandProxy _cmdProxy;
        private readonly ISlotoCardsDynamicIconUrlResolver _iconUrlResolver;
        private readonly IUserInfoProvider _userInfoProvider;

        private IDisposable _heroGameSubscription;
        private IDisposable _albumIterationSubscription;
        private IDisposable _shinyWandSubscription;

        /// <summary>
        /// Reused across hero-game updates through ResetAndStart, and disposed and nulled in
        /// OnDispose.
        /// </summary>
        private CountDownTimer _shinyIndicationTimer = new CountDownTimer();

        /// <summary>
        /// Starts as an empty array with a default wand state, so CalculateCountForIndication can
        /// run before either fetch has returned.
        /// </summary>
        private HeroGameInfo[] _heroGames = new HeroGameInfo[0];
        private ShinyWandUserState _shinyWandUserState = new ShinyWandUserState();

        public SlotoCardsIconController(
            Analytics.RenvatraAnalytics analytics,
            UIFactory uiFactory,
            IRemoteAssetsHandler assetsHandler,
            IAceMiniGameApi aceMiniGameApi,
            ICollectiblesService collectiblesService,
            IExecutionStrategies executionStrategies,
            SlotoCardsGamerSettings slotoCardsGamerSettings,
            IFeatureProvider featureProvider,
            IControllerFactory controllerFactory,
            IEventBusService eventBus,
            GenericCommandProxy cmdProxy,
            ISlotoCardsDynamicIconUrlResolver iconUrlResolver,
            IUserInfoProvider userInfoProvider,
            IPluralTextResolver textResolver)
            : base(FeatureIcon.SlotoCards, analytics)
        {
            _iconUrlResolver = iconUrlResolver;
            _userInfoProvider = userInfoProvider;
            _uiFactory = uiFactory;
            _assetsHandler = assetsHandler;
            _aceMiniGameApi = aceMiniGameApi;
            _collectiblesService = collectiblesService;
            _executionStrategies = executionStrategies;
            _slotoCardsGamerSettings = slotoCardsGamerSettings;
            _controllerFactory = controllerFactory;
            _eventBus = eventBus;
            _cmdProxy = cmdProxy;
            _featureProvider = featureProvider;
            _pluralDayTextResolver = textResolver;
        }

        protected override void OnInitialize()
        {
            _slotoCardsIconView = _uiFactory.CreateAndInitialize<SlotoCardsIconView>();
            // The button stays disabled until ActivateIcon runs after the init tasks finish.
            _slotoCardsIconView.DisableButton();
        }

        protected override async void OnStart()
        {
            // With the flag off, nothing is subscribed and the view is never dispatched.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.SlotoCards))
            {
                DispatchFeatureNotAvailable(this);
                return;
            }

            // Subscribed before the first album fetch, so an iteration change during start also
            // refreshes the art.
            _albumIterationSubscription = _eventBus.Subscribe<CurrentAlbumInfo>("SM.SlotoCardsV2", "NewIterationStarted", OnAlbumIterationUpdated);

            await UpdateLobbyIcon();
            if (!IsControllerAlive)
            {
                return;
            }

            _slotoCardsIconView.HideTimer();
            _collectiblesService.CardsReceived += CardReceived;
            _slotoCardsIconView.SlotoCardsIconClicked += OnIconClick;

            DispatchFeatureAvailable(this, _slotoCardsIconView);

            // Popup assets are awaited only above level 1. A level-1 user goes straight to the
            // init tasks.
            if (_userInfoProvider.UserLevel > 1)
            {
                await _assetsHandler.RequestAndWait("collectibles_popups", StopToken);
                if (!IsControllerAlive)
                {
                    return;
                }
            }

            // The activation steps run only after both indication tasks complete, with StopToken
            // passed to the continuation.
            RunInitTasks().Then(() =>
                {
                    AddExpirationTimer();
                    ActivateIcon();
                    InitNewBadge();
                }
                , StopToken);
        }

        private async Task RunInitTasks()
        {
            // Both fetches run concurrently. The hero-game task catches and logs its own
            // exceptions.
            await Task.WhenAll(
                InitHeroGamesIndication(),
                InitShinyWandAvalable());
        }

        private async Task UpdateLobbyIcon()
        {
            var currentAlbumInfo = await _cmdProxy.Execute<CurrentAlbumInfo, IGetAlbumInfoContext>("SM.SlotoCardsV2",
                "GetAlbumsStatuses", new GetAlbumInfoContext(true));
            if (!IsControllerAlive)
            {
                return;
            }

            await UpdateIconWithAlbumInfo(currentAlbumInfo);
        }

        private async Task UpdateIconWithAlbumInfo(CurrentAlbumInfo currentAlbuminfo)
        {
            // When both ids are -1 there is no album, and the icon art is left as it is.
            if (currentAlbuminfo.CurrentAlbumId == -1 && currentAlbuminfo.PendingAlbumId == -1)
            {
                return;
            }

            // The current album is preferred over the pending one. For example, current 5 and
            // pending 6 gives 5, while current -1 and pending 6 gives 6.
            int albumId = (currentAlbuminfo.CurrentAlbumId != -1 ? currentAlbuminfo.CurrentAlbumId : currentAlbuminfo.PendingAlbumId);
            int iteration = currentAlbuminfo.CurrentIteration;
            bool isLimited = currentAlbuminfo.IsLimited;

            SlotoCardsDynamicIconInfo iconInfo = await _iconUrlResolver.ResolveForId(albumId, iteration, isLimited);
            if (!IsControllerAlive)
            {
                return;
            }

            // A null result keeps the default art. Each URL is applied on its own, so both the
            // locked and the enabled art can be set, with enabled applied last.
            if(iconInfo != null)
            {
                string lockedUrl = iconInfo.LockedIconUrl;
                if (!lockedUrl.IsNullOrEmpty())
                {
                    _slotoCardsIconView.ShowDynamicIconLocked();
                    _slotoCardsIconView.SetLockedIconUrl(lockedUrl);
                }

                string enabledUrl = iconInfo.EnabledIconUrl;
                if (!enabledUrl.IsNullOrEmpty())
                {
                    _slotoCardsIconView.ShowDynamicIconEnabled();
                    _slotoCardsIconView.SetEnabledIconUrl(enabledUrl);
                }
            }
        }

        private void OnAlbumIterationUpdated(CurrentAlbumInfo currentAlbuminfo)
        {
            // Not awaited, so the event handler returns at once and the art changes when
            // resolution finishes.
            UpdateIconWithAlbumInfo(currentAlbuminfo);
        }

        private async Task InitHeroGamesIndication()
        {
            try
            {
                GetAvailableHeroGamesParameters parameters = new GetAvailableHeroGamesParameters(false);
                // The result is untyped and is cast below. A result of another type throws, and
                // the catch block logs it.
                object result = await _cmdProxy.Execute("SM.HeroGameCore", "HeroGameGetAvailableHeroes", parameters);
                if (!IsControllerAlive)
                {
                    return;
                }

                if (result == null)
                {
                    return;
                }

                HeroGameInfo[] values = (HeroGameInfo[])result;
                OnHeroGamesStateUpdated(values);

                // This method runs again when the cooldown timer expires, and the null check keeps
                // it to a single subscription.
                if (_heroGameSubscription == null)
                {
                    //NOTE: Subscribe here to prevent double indication subscription
                    _heroGameSubscription = _eventBus.Subscribe<HeroGameInfo[]>("SM.HeroGameCore", "HeroGamesStateUpdate", OnHeroGamesStateUpdated);
                }
            }
            catch (Exception e)
            {
                Log.Error("Init shiny lobby indication failed", e);
            }
        }

        private async Task InitShinyWandAvalable()
        {
            var shinyWandUserState = await _eventBus.PublishRequestSafe<ShinyWandUserState>("SM.ShinyWand", "GetUserState", null);

            // A null response is replaced with a default state, so Amount can still be read.
            OnShinyWandUpdated(shinyWandUserState ?? new ShinyWandUserState());

            // Subscribes only once, and only if the controller survived the await.
            if (_shinyWandSubscription == null && IsControllerAlive)
            {
                _shinyWandSubscription = _eventBus.SubscribeDeserializableData<ShinyWandUserState>("SM.ShinyWand", "UserStateUpdated",
                    OnShinyWandUpdated);
            }
        }

        private async void AddExpirationTimer()
        {
            // The reset timer appears only when its separate segment flag is enabled.
            if (!_featureProvider.IsSegmentIdEnabled(GameFeature.SlotoCards_ResetTimer))
            {
                return;
            }

            GetExpireResult result = await _cmdProxy.Execute<GetExpireResult, Unit>("SM.SlotoCardsV2",
                "GetExpireTime", Unit.Nothing);
            if (!IsControllerAlive)
            {
                return;
            }

            // An expiry at or before the current time starts no timer, and the label stays hidden.
            if (result.Result > DateTime.UtcNow)
            {
                // A fresh timer replaces the current one. Tick updates the label and Expire tears
                // it down.
                _timer = new CountDownTimer(result.Result, CountDownMode.Seconds, 1000);
                _timer.Expire += OnTimerExpired;
                _timer.Tick += OnTimerTick;
                _timer.Start();
            }
        }

        private void OnTimerTick(TimeSpan timeSpan)
        {
            // The resolver is rebuilt on each tick from the view's timer container with the day
            // template.
            var resolver = _pluralDayTextResolver.InitFromArt(_slotoCardsIconView.TimerContainer, PluralDayTemplate);

            _slotoCardsIconView.ShowTimer();
            // The remaining TimeSpan is passed in ticks and formatted with the plural day wording.
            var formattedTime = TimeFormatter.FormatTimeToEnd(timeSpan.Ticks, resolver);
            _slotoCardsIconView.SetTimerValue(formattedTime);
        }

        private void ResetTimer()
        {
            // The null check makes repeated calls harmless, for example on expiry followed by
            // dispose.
            if (_timer != null)
            {
                _slotoCardsIconView.HideTimer();
                _timer.Expire -= OnTimerExpired;
                _timer.Tick -= OnTimerTick;
                _timer.Stop();
                _timer.Dispose();
                _timer = null;
            }
        }

        private void OnTimerExpired()
        {
            ResetTimer();
        }

        private void InitNewBadge()
        {
            // The badge end time comes from gamer settings, and the view serves as the badge
            // target.
            var settings = new NewBadgeIconController.Parameters()
            {
                EndTime = _slotoCardsGamerSettings.SlotoCardsNewBadgeEndTime,
                NewBadgeView = _slotoCardsIconView,
                Feature = GameFeature.SlotoCards
            };

            var crontroller = _controllerFactory.CreateEx<NewBadgeIconController>(settings)
                .Build();

            // Registered as a child through AddController.
            AddController(crontroller);
        }

        private void SetupIndications()
        {
            // The returned task is not awaited, so the ace indication updates later.
            SetupAceMinigameIndication();
        }

        private async Task SetupAceMinigameIndication()
        {
            // On a recoverable exception the execution strategy supplies a new AceMiniGameListDto
            // as the fallback value.
            var data = await SYDENOR.Common.Utils.Exec.AsyncBlock(() => _aceMiniGameApi.GetAceMiniGamesInfo())
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, new AceMiniGameListDto()))
                .Build();

            if (!IsControllerAlive)
            {
                return;
            }

            foreach (var game in data.games)
            {
                // The first game with a nonzero cardId shows the ace indication and ends the scan.
                // The indication is hidden only when no game has one.
                if (game.info.cardId != 0)
                {
                    _slotoCardsIconView.ShowAceIndication();
                    return;
                }
            }

            _slotoCardsIconView.HideAceIndication();
        }

        private void UpdateIndication(int value)
        {
            _slotoCardsIconView.UpdateCountOnBadge(value);

            // The count is always written, but the badge is visible only when the count is
            // positive.
            if (value > 0)
            {
                _slotoCardsIconView.ShowCountBadge();
            }
            else
            {
                _slotoCardsIconView.HideCountBadge();
            }
        }

        private void OnHeroGamesStateUpdated(HeroGameInfo[] heroGames)
        {
            // Hero-game events can arrive after a stop, so they are ignored then.
            if (!IsControllerAlive)
            {
                return;
            }

            // A null payload is treated as no hero games.
            _heroGames = heroGames ?? new HeroGameInfo[0];

            // An empty list returns before the cooldown scan, because Min on an empty sequence
            // would throw.
            if (!_heroGames.Any())
            {
                CalculateCountForIndication();
                return;
            }

            CalculateCountForIndication();

            if (_heroGames.Any(x => !x.Activatable && x.InCooldown))
            {
                // Picks the earliest activation time among games that are in cooldown and not
                // activatable. For example, if one activates in five minutes and another in two,
                // the timer fires in two.
                var minTime = _heroGames.Where(x => !x.Activatable && x.InCooldown).Select(x => x.ActivationTime).Min();
                _shinyIndicationTimer.ResetAndStart(minTime);
                // Removing and then adding keeps exactly one Expire handler across repeated
                // updates.
                _shinyIndicationTimer.Expire -= OnShinyIndicationTimerExpired;
                _shinyIndicationTimer.Expire += OnShinyIndicationTimerExpired;
            }
        }

        private void OnShinyWandUpdated(ShinyWandUserState shinyWandUserState)
        {
            _shinyWandUserState = shinyWandUserState;
            CalculateCountForIndication();
        }

        private void CalculateCountForIndication()
        {
            // For example, 2 activatable hero games plus a wand Amount of 3 shows 5 on the badge,
            // and 0 hides it.
            var count = _heroGames.Count(x => x.Activatable);
            count += _shinyWandUserState.Amount;

            UpdateIndication(count);
        }

        private void OnShinyIndicationTimerExpired()
        {
            // Fetches the hero games again, which restarts the timer if any cooldowns remain.
            InitHeroGamesIndication();
        }

        private void CardReceived(CardsReceivedEventArgs e)
        {
            // Receiving an ace card only shows the indication. Hiding it is left to
            // SetupAceMinigameIndication.
            if (e.CardModels.Any(card => card.IsAceCard))
            {
                _slotoCardsIconView.ShowAceIndication();
            }
        }

        private void ActivateIcon()
        {
            _slotoCardsIconView.EnableButton();
            SetupIndications();
        }

        protected override void DoIconAction()
        {
            DispatchBubblingEvent(new ShowSlotoCardsEvent());
        }

        protected override bool HandleEvent(IEvent e)
        {
            // Closing the album queries the ace mini-games again, and the event is reported as
            // handled.
            if (e is CollectiblesAlbumClosedEvent)
            {
                SetupIndications();
                return true;
            }

            return base.HandleEvent(e);
        }

        protected override void OnStop()
        {
            // Stop detaches only the service and view events. Subscriptions and timers are
            // released in OnDispose.
            _collectiblesService.CardsReceived -= CardReceived;
            _slotoCardsIconView.SlotoCardsIconClicked -= OnIconClick;
        }

        protected override void OnDispose()
        {
            ResetTimer();

            _slotoCardsIconView.DisposeIfNotNull();

            _heroGameSubscription?.Dispose();
            _albumIterationSubscription?.Dispose();
            _shinyWandSubscription?.Dispose();

            _shinyIndicationTimer.Expire -= OnShinyIndicationTimerExpired;
            // Expire is detached before dispose, and the field is then nulled.
            _shinyIndicationTimer.Dispose();
            _shinyIndicationTimer = null;
        }
    }
}
