/*
 * Runs the Tournamania side panel shown inside a game and keeps it in step with the contest for
 * the current game. OnInitialize builds the panel, two periodic timers and the bus subscriptions.
 * OnStart then applies visibility, hooks the service events and loads contest info through
 * InitializeContest. UpdateInfo is the central step: it decides whether a contest is running, sets
 * the panel mode, moves the click handlers onto the contest's games and starts or stops both
 * timers. The refresh tick detects the end time and calls OnContestFinish, which records the
 * contest id so later reloads for that id are skipped. CollapsePanel and RestorePanel save and
 * restore panel visibility under a lock, and SetPanelOpenState writes into that saved state while
 * the panel is collapsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core;
using Core.Controllers.Infra.Events;
using Core.Events;
using DynamicConfig;
using EventBus;
using EventBus.Extensions.RemoteApi;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.View;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.Contracts.UserInfo;
using BRITEVEX.Games.API.Command.LaunchGame;
using BRITEVEX.Games.API.Model;
using BRITEVEX.LeftSideBar;
using BRITEVEX.Machines.Tournamania.View;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.SocialLogin.API.Command;
using BRITEVEX.Tournamania;
using BRITEVEX.Tournamania.API.Contest.Dto;
using BRITEVEX.Tournamania.API.Contracts;
using BRITEVEX.Tournamania.API.Model;
using BRITEVEX.Machines.Tournamania.Controllers;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.TextResources;
using XLog;

namespace BRITEVEX.Machines.Tournamania
{
    using ContestInfoModel = BRITEVEX.Shared.Tournamania.Model.ContestInfoModel;

    public class TournamaniaGameController : LeftPanelFeatureController, ICommandFactoryAware
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(TournamaniaGameController), null);

        /// <summary>
        /// Snapshot of the panel's visibility taken by CollapsePanel. While a snapshot exists the
        /// panel counts as collapsed, and RestorePanel writes it back. IsPanelOpen is mutable so
        /// SetPanelOpenState can change the state that will be restored.
        /// </summary>
        private class PanelState
        {
            public readonly bool IsPanelHidden;
            public bool IsPanelOpen;
            public readonly bool IsIconHidden;

            public PanelState(bool isPanelHidden, bool isPanelOpen, bool isIconHidden)
            {
                IsPanelHidden = isPanelHidden;
                IsPanelOpen = isPanelOpen;
                IsIconHidden = isIconHidden;
            }
        }

        /// <summary>
        /// Passed as the source name to the social login and delete-game commands.
        /// </summary>
        private const string ParentName = "SlotController";

        /// <summary>
        /// Holds the bus subscriptions made in OnInitialize; OnDispose disposes them together.
        /// </summary>
        private readonly List<IDisposable> _eventTokens = new List<IDisposable>();
        private readonly IAppSettings _appSettings;
        private readonly IGameSession _gameSession;

        private readonly IUserInfoProvider _userInfoProvider;
        private readonly ControllerFactory _controllerContext;
        private readonly ScreenSettings _screenSettings;
        private readonly ITournamaniaService _tournamaniaService;
        private readonly IDynamicConfig _dynamicConfig;
        private readonly ContestModelBuilder _contestModelBuilder;
        private readonly StandaloneAvatarProvider _avatarProvider;
        private readonly RemoteResourceManagerStrategy _remoteResourceManagerStrategy;
        private readonly MachinesEventAggregator _machinesEventAggregator;
        private readonly ContestsBundlesModelBuilder _contestsBundlesModelBuilder;
        private readonly IRemoteAssetsHandler _assetsHandler;
        private readonly IEventBusService _busService;
        private readonly LaunchGameProxy _launchGameProxy;
        public GameModel GameInfo;

        public Evtero.Scene.SceneObject TopMostView;

        private readonly GenericCommandProxy _commandProxy;

        public ICommandFactory CommandFactory
        {
            get { return _commandFactory; }
        }

        private ICommandFactory _commandFactory;

        /// <summary>
        /// Serializes every read and write of _panelState in CollapsePanel, RestorePanel and
        /// SetPanelOpenState.
        /// </summary>
        private readonly object _panelStateLock = new object();
        private TournamaniaGamePanel _panel;
        private PanelState _panelState;
        private GameTimer _refreshTimer;
        private GameTimer _updateContestInfoTimer;
        /// <summary>
        /// Read by RefreshView and PanelWidthChanged: it decides whether the panel is hidden,
        /// whether the service events are hooked, and whether width changes are reported.
        /// </summary>
        private bool _isTournomaniaShouldShow = true;
        /// <summary>
        /// ContestInfoModel.Empty means no contest is shown; UpdateInfo, OnContestFinish and
        /// TournamaniaServiceOnTournamentsUpdated compare against it.
        /// </summary>
        private ContestInfoModel _currentContest;
        /// <summary>
        /// Set after the first InitializeContest, so a later OnStart skips the placeholder
        /// UpdateInfo(null) and keeps the current panel content until fresh info arrives.
        /// </summary>
        private bool _isInitialized;
        private BRITEVEX.Games.API.Model.GameLaunchSource _launchSource;

        /// <summary>
        /// Optional request that was already started. LoadContestInfo() awaits it once instead of
        /// issuing its own request, then clears it.
        /// </summary>
        public Task<ContestInfoResponse> InfoRequestTask;

        public event Action<float> OnStateChange = delegate { };

        /// <summary>
        /// Ids of contests that have ended; LoadContestInfo(long) will not watch or show these
        /// again.
        /// </summary>
        private readonly List<long> _finishedContests = new List<long>();

        public TournamaniaGameController(MachinesEventAggregator machinesEventAggregator, UIFactory uiFactory,
            IAppSettings appSettings, IGameSession gameSession, IUserInfoProvider userInfoProvider,
            IOverlayFactory overlayFactory, ControllerFactory controllerContext, ICommandFactory commandFactory,
            ScreenSettings screenSettings, ITournamaniaService tournamaniaService, IDynamicConfig dynamicConfig,
            ContestModelBuilder contestModelBuilder, StandaloneAvatarProvider avatarProvider,
            RemoteResourceManagerStrategy remoteResourceManagerStrategy,
            ContestsBundlesModelBuilder contestsBundlesModelBuilder,
            IRemoteAssetsHandler assetsHandler, IEventBusService busService,
            LaunchGameProxy launchGameProxy, GenericCommandProxy commandProxy)
            : base(uiFactory, overlayFactory)
        {
            _machinesEventAggregator = machinesEventAggregator;
            _appSettings = appSettings;
            _gameSession = gameSession;
            _userInfoProvider = userInfoProvider;
            _controllerContext = controllerContext;
            _commandFactory = commandFactory;
            _screenSettings = screenSettings;
            _tournamaniaService = tournamaniaService;
            _dynamicConfig = dynamicConfig;
            _contestModelBuilder = contestModelBuilder;
            _avatarProvider = avatarProvider;
            _remoteResourceManagerStrategy = remoteResourceManagerStrategy;
            _contestsBundlesModelBuilder = contestsBundlesModelBuilder;
            _assetsHandler = assetsHandler;
            _busService = busService;
            _launchGameProxy = launchGameProxy;
            // Starting from Empty makes the first running UpdateInfo build the contest with
            // DateTime.MaxValue rather than an earlier end time.
            _currentContest = ContestInfoModel.Empty;
            _commandProxy = commandProxy;
        }

        protected override void OnInitialize()
        {
            _panel = UIFactory.CreateAndInitialize<TournamaniaGamePanel>();
            _panel.PanelStateChanged += OnPanelStateChanged;
            _panel.ConnectToFacebookClicked += PanelOnConnectToFacebookClicked;
            _panel.OpenTournamaniaClicked += PanelOnOpenTournamaniaClicked;
            _panel.MenuChanged += PanelOnMenuChanged;
            _panel.OnHistoryBtnClicked += OnHistoryBtnClicked;
            _panel.TransformModel.Position = _screenSettings.LandscapeCoordinateSystem.GetLeftTop();

            _panel.Id = "Tournamania";
            // The panel is added to the canvas and tied to the top-most view only when TopMostView
            // was set before initialization.
            if (TopMostView != null)
            {
                Canvas.AddChild(_panel);
                _panel.SetTopMostView(TopMostView);
            }

            // Created stopped; UpdateInfo starts it only while a contest is running. Each tick
            // runs OnSecondTick on the game's frame pulse.
            _refreshTimer = new GameTimer(100f, _panel.Game.FramePulse, GameTimer.TimerMode.Periodic);
            _refreshTimer.Stop();
            _refreshTimer.Elapsed += OnSecondTick;

            // The interval comes from dynamic config. The lambda reads _currentContest when it
            // fires, so it always reloads whichever contest is current at that moment.
            _updateContestInfoTimer = new GameTimer(_dynamicConfig.Get<int>("tournamania:ingame_recheck_ms"), _panel.Game.FramePulse, GameTimer.TimerMode.Periodic);
            _updateContestInfoTimer.Stop();
            _updateContestInfoTimer.Elapsed += () => LoadContestInfo(_currentContest.Id);

            // A bottom-panel button click closes the tournament menu; DisposeToken ends this
            // subscription.
            _machinesEventAggregator.ClickBottomPanelButton.SubscribeWithCancellation(MenuPanelOnHide, DisposeToken);
            // Jackpot panel visibility shrinks or expands this panel.
            _eventTokens.Add(_busService.Subscribe<bool>("SM.Jackpots", "JackpotPanelVisibilityChanged", OnPanelVisibilityChanged));

            // A level-up can reach the minimum level, which triggers a contest reload in
            // OnLevelUp.
            _eventTokens.Add(_busService.Subscribe<int>("SM.Machines:LevelUp", "LevelUpFinished", OnLevelUp));
        }

        private void OnPanelVisibilityChanged(bool isVisible)
        {
            if (isVisible)
            {
                OnShowingJackpotPanel();
            }
            else
            {
                OnHidingJackpotPanel();
            }
        }

        /// <summary>
        /// Because this is async void, the IsControllerAlive check after the await guards against a
        /// controller that was stopped meanwhile. The panel opens only when the game was launched
        /// from the Tournamania banner.
        /// </summary>
        protected override async void OnStart()
        {
            RefreshView();
            // In maintenance, UpdateInfo(null) sets the not-running mode first, and the
            // maintenance overlay is then applied on top.
            if (_tournamaniaService.IsMaintenance)
            {
                UpdateInfo(null);
                _panel.SetMaintenanceMode();
            }
            else
            {
                if (!_isInitialized)
                {
                    UpdateInfo(null);
                }

                await InitializeContest();
            }

            if (IsControllerAlive)
            {
                SetPanelOpenState(GameInfo.LaunchSource == BRITEVEX.Games.API.Model.GameLaunchSource.TournamaniaBanner);
            }
        }

        /// <summary>
        /// Requests reward bundles for one contest and builds the grouped model. It returns early
        /// if the controller died during the request or nothing was built.
        /// </summary>
        private async Task HandleContestRewardsBundles(long contestId)
        {
            var res = await _tournamaniaService.GetContestRewardsBundles(new[] { contestId });
            if (!IsControllerAlive)
            {
                return;
            }

            var contestsGroupBundles = _contestsBundlesModelBuilder.BuildContestsGroupRewardsBundles(res);
            if (contestsGroupBundles == ContestsGroupBundlesModel.Empty)
            {
                return;
            }

            var singleContestBundlesGroup = contestsGroupBundles.GetContestBundlesByContestId(_currentContest.Id);

            var empty = SingleContestBundlesGroupModel.Empty;
        }

        protected override void OnStop()
        {
            // Removes the service handlers that RefreshView attached; the next OnStart attaches
            // them again.
            _tournamaniaService.ServerMaintenanceChanged -= ContestApiOnServerMaintenanceChanged;
            _tournamaniaService.TournamentsUpdated -= TournamaniaServiceOnTournamentsUpdated;
        }

        protected override void OnDispose()
        {
            // The panel is unloaded before it is disposed, because Unload still uses it.
            Unload();

            _panel?.Dispose();

            _refreshTimer.Elapsed -= OnSecondTick;
            _refreshTimer.Stop();

            _updateContestInfoTimer.Stop();

            // Detaches the click and long-tap handlers from the games of whatever contest is still
            // current.
            UnsubscribeFromCurrentContest();

            _eventTokens.DisposeAll();
        }

        public override void Load()
        {
            _panel?.Initialize();
        }

        public override void Unload()
        {
            if (_panel != null)
            {
                _panel.Deinitialize();
                _panel.ContentManager.UnloadHierarchy();
            }
        }

        /// <summary>
        /// Repeated calls while collapsed do nothing, so the snapshot always holds the state from
        /// before the first collapse. PanelStateChanged is unhooked so the forced close neither
        /// closes player icons nor reports a width.
        /// </summary>
        public void CollapsePanel()
        {
            lock (_panelStateLock)
            {
                if (_panelState == null)
                {
                    _panelState = new PanelState(_panel.Hidden, _panel.IsOpen, _panel.MyIconHandler.Hidden);
                    _panel.IsOpen = false;
                    _panel.Hidden = true;
                    _panel.MyIconHandler.Hidden = true;
                    _panel.PanelStateChanged -= OnPanelStateChanged;
                }
            }
        }

        /// <summary>
        /// Reattaches the state handler, writes the snapshot back and clears it. Does nothing if
        /// the panel is not collapsed.
        /// </summary>
        public void RestorePanel()
        {
            lock (_panelStateLock)
            {
                if (_panelState != null)
                {
                    _panel.PanelStateChanged += OnPanelStateChanged;
                    _panel.Hidden = _panelState.IsPanelHidden;
                    _panel.IsOpen = _panelState.IsPanelOpen;
                    _panel.MyIconHandler.Hidden = _panelState.IsIconHidden;
                    _panelState = null;
                }
            }
        }

        /// <summary>
        /// While collapsed, the request only changes the snapshot. For example, collapse, then
        /// SetPanelOpenState(true), then RestorePanel leaves the panel open.
        /// </summary>
        private void SetPanelOpenState(bool opened)
        {
            lock (_panelStateLock)
            {
                if (_panelState == null)
                {
                    _panel.IsOpen = opened;
                    return;
                }

                _panelState.IsPanelOpen = opened;
            }
        }

        /// <summary>
        /// Uses the prepared InfoRequestTask if one is present, otherwise asks the service for this
        /// GameId. Clearing the task after the await makes the next call fetch fresh data.
        /// </summary>
        public async Task<ContestInfoResponse> LoadContestInfo()
        {
            var infoRequestTask = InfoRequestTask ?? _tournamaniaService.GetContestsInfo(GameId, 3, 3, true);

            var getContestsInfoResult = await infoRequestTask;
            InfoRequestTask = null;
            return getContestsInfoResult;
        }

        /// <summary>
        /// Must be paired with UnsubscribeFromCurrentContest around every change of
        /// _currentContest, or handlers stay attached to the games of the old contest.
        /// </summary>
        private void SubscribeToCurrentContest()
        {
            foreach (var game in _currentContest.Games)
            {
                game.Clicked += OnGameClicked; 
                game.LongTap += OnGameLongTap;
            }
        }

        private void UnsubscribeFromCurrentContest()
        {
            foreach (var game in _currentContest.Games)
            {
                game.Clicked -= OnGameClicked; 
                game.LongTap -= OnGameLongTap;
            }
        }

        /// <summary>
        /// Entering maintenance clears the panel and shows the popup once, guarded by a settings
        /// flag. Leaving maintenance starts InitializeContest without awaiting it.
        /// </summary>
        private async void ContestApiOnServerMaintenanceChanged(bool b)
        {
            if (_tournamaniaService.IsMaintenance)
            {
                UpdateInfo(null);
                _panel.SetMaintenanceMode();
                if (!_appSettings.HasSeenTournamaniaMaintenancePopup)
                {
                    await ShowTournamentMaintenancePopup();
                }
            }
            else
            {
                InitializeContest();
            }
        }

        private async Task ShowTournamentMaintenancePopup()
        {
            // Waits for the tournamania remote assets. The seen flag is set only after they load,
            // so a failed load lets the popup be tried on the next maintenance change.
            var avaliable = await _assetsHandler.RequestAndWait("tournamania", StopToken, ViewContext, OverlayFactory);
            if (!IsControllerAlive || !avaliable)
            {
                return;
            }

            _appSettings.HasSeenTournamaniaMaintenancePopup = true;
            await this.CreateAndShowPopup(() =>
                UIFactory.CreateAndInitialize<TournamaniaGenericPopup>().AsMaintenance(AppResources.Tournomania_KeepPlaying));
        }

        /// <summary>
        /// While the tournament menu is open, player icons ignore input.
        /// </summary>
        private void PanelOnMenuChanged(bool isOpen)
        {
            IteratePlayers(player => player.BlockEvents = isOpen);
        }

        private void PanelOnOpenTournamaniaClicked()
        {
            DispatchBubblingEvent(
                new OpenArenaEvent(ArenaDestination.Tournomania));
        }

        /// <summary>
        /// Closing the panel closes every player icon; the width is reported on every state change.
        /// </summary>
        private void OnPanelStateChanged()
        {
            if (!_panel.IsOpen)
            {
                IteratePlayers(player => player.Close());
            }

            PanelWidthChanged();
        }

        /// <summary>
        /// Re-entry guard: clicks are ignored while a social login started here is still running.
        /// </summary>
        private bool _isFacebookLoginProcess;

        private async void PanelOnConnectToFacebookClicked()
        {
            if (!_isFacebookLoginProcess)
            {
                _isFacebookLoginProcess = true;
                await _commandFactory.Get<ISocialLoginCommand>().Execute(new SocialLoginParams(ParentName, "in_game_tournamania"));
                _isFacebookLoginProcess = false;
            }
        }

        private async void OnGameClicked(GameIconViewModel game)
        {
            Log.Trace(LogCategory.Machine | LogCategory.Event | LogCategory.Feature, $"Game {game.GameModel.GameId} clicked");

            // Marks the launch source as Tournamania and hands the launch to the machines activity
            // over the bus.
            var @params = new LaunchGameParams() {GameIconViewModel = game, LaunchSource = BRITEVEX.Games.API.Model.GameLaunchSource.Tournamania};
            await _launchGameProxy.Execute("SM.Machines:MachinesActivity", "LaunchGame", @params);
        }

        /// <summary>
        /// Identifies the game whose contest is shown; it is used for the service lookups and when
        /// building the contest model.
        /// </summary>
        public int GameId;

        private async void OnGameLongTap(GameModel game)
        {
            await _commandProxy.Execute("SM.Shared:Games", "DeleteGame",
                new BRITEVEX.Games.API.Command.DeleteGame.DeleteGameCommandParams(game, ParentName));
        }

        /// <summary>
        /// Each refresh tick updates the timer text. Once local time passes the contest end, the
        /// game handlers are detached and the contest is finished.
        /// </summary>
        private void OnSecondTick()
        {
            _panel.UpdateTimer();
            if (_currentContest.EndTime < DateTime.Now)
            {
                UnsubscribeFromCurrentContest();
                OnContestFinish();
            }
        }

        /// <summary>
        /// Acts only when no contest is shown. A negative id from GetContestForGame means there is
        /// no contest for this game, so the panel is deactivated; otherwise the info and rewards
        /// are loaded and the panel is activated.
        /// </summary>
        private async void TournamaniaServiceOnTournamentsUpdated(ContestsModel data)
        {
            if (_currentContest == ContestInfoModel.Empty)
            {
                var contestId = _tournamaniaService.GetContestForGame(GameId);
                if (contestId >= 0)
                {
                    await LoadContestInfo(contestId);

                    if (IsControllerAlive)
                    {
                        await HandleContestRewardsBundles(contestId);
                    }
                    
                    _panel.Activate();
                }
                else
                {
                    _panel.Deactivate();
                }
            }
        }

        private void OnShowingJackpotPanel()
        {
            _panel.Shrink = true;
        }

        private void OnHidingJackpotPanel()
        {
            _panel.Shrink = false;
        }

        /// <summary>
        /// Only an exact match triggers a reload. With min_level 10, reaching level 10 reloads,
        /// while reaching 9 or 11 does not.
        /// </summary>
        private void OnLevelUp(int newLevel)
        {
            if (_dynamicConfig.Get<int>("tournamania:min_level") == newLevel)
            {
                InitializeContest();
            }
        }

        private void MenuPanelOnHide()
        {
            _panel.TournamentMenuHandler.CloseMenu();
        }

        /// <summary>
        /// Applies the action to every TournamaniaPlayerIcon found in the panel hierarchy; with
        /// none found it returns at once.
        /// </summary>
        private void IteratePlayers(Action<TournamaniaPlayerIcon> playerAction)
        {
            var players = _panel.FindByType<TournamaniaPlayerIcon>();
            if (!players.Any())
            {
                return;
            }

            foreach (var player in players)
            {
                playerAction(player);
            }
        }

        /// <summary>
        /// Loads and shows the contest info, then may show the standalone intro popup. The popup
        /// needs all of these: no social profile, a running contest, the intro not yet seen, an
        /// avatar index, and Available mode. Afterwards rewards are loaded using the contest id
        /// that UpdateInfo stored.
        /// </summary>
        private async Task InitializeContest()
        {
            var contestInfo = await LoadContestInfo();

            _isInitialized = true;

            UpdateInfo(contestInfo);

            // Same test as IsContestRunning, but without its warning log.
            var isContestRunning = contestInfo != null && contestInfo != ContestInfoResponse.Empty && contestInfo.clientContestInfoDto.ttf > 0;

            if (!_gameSession.LoginMode.HasSocialProfile && isContestRunning && !_appSettings.HasSeenTournamaniaStandaloneIntroScreen.Value &&
                contestInfo.userInfoDto.saImageIndex != null)
            {
                var isSaEligibleForIntro = AvailabilityMode == ContestAvailabilityMode.Available;
                if (isSaEligibleForIntro)
                {
                    // The panel is opened before the popup, because the popup's showing behavior
                    // positions itself from the player icon rectangle.
                    SetPanelOpenState(true);
                    var result = await _assetsHandler.RequestAndWait("standalone_intro_popup", StopToken);
                    if (!IsControllerAlive || !result)
                    {
                        return;
                    }

                    var avatarSprite = _avatarProvider.LoadAvatar(contestInfo.userInfoDto.saImageIndex.Value);

                    var popup = UIFactory.CreateAndInitialize<StandaloneIntroPopup>()
                        .WithAva(avatarSprite);

                    var popupResult = await this.ShowPopup(popup, null,
                        new TournamaniaSaPopupShowingBeahavior(_panel.GetPlayerIconRectangle)
                    );

                    // The popup result is acted on only when the popup task completed.
                    if (popupResult.IsCompleted)
                    {
                        if (popupResult.Result == IntroPopupResult.ShowInfo)
                        {
                            DispatchBubblingEvent(new OpenArenaEvent(ArenaDestination.TournomaniaInfo));
                        }
                        else if (popupResult.Result == IntroPopupResult.ConnectToFacebook)
                        {
                            await _commandFactory.Get<ISocialLoginCommand>().Execute(new SocialLoginParams(ParentName, "in_game_tournamania_sip"));
                        }
                    }

                    // Marked as seen whichever button was chosen, but not when the assets were
                    // unavailable or the controller died.
                    _appSettings.HasSeenTournamaniaStandaloneIntroScreen.Value = true;
                }
            }
            else
            {
                Log.Debug(LogCategory.Feature, "Tournamania StandaloneIntroPopup is not available for user.");
            }

            if (IsControllerAlive && isContestRunning)
            {
                await HandleContestRewardsBundles(_currentContest.Id);
            }
        }

        /// <summary>
        /// Running means the response is non-null, not Empty, and has a positive ttf. A ttf of 0
        /// means not running; a negative ttf also logs a warning.
        /// </summary>
        private static bool IsContestRunning(ContestInfoResponse contestInfo)
        {
            var result = contestInfo != null && contestInfo != ContestInfoResponse.Empty && contestInfo.clientContestInfoDto.ttf > 0;
            if (contestInfo != null && contestInfo.clientContestInfoDto.ttf < 0)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Feature,
                    "Tricky case. We got contestInfo response with negative ttf.");
            }

            return result;
        }

        /// <summary>
        /// Picks the panel mode. With neither social support nor the available_in_sa config, the
        /// mode is SaIsForbidden. At level 5 with min_level 10, it is LevelIsNotEnough. Otherwise
        /// the running flag decides.
        /// </summary>
        private void UpdatePanel(bool contestIsRunning)
        {
            var minLevel = _dynamicConfig.Get<int>("tournamania:min_level");
            var isSatisfiedTheLevel = _userInfoProvider.UserLevel >= minLevel;
            var canGetTournamania = _gameSession.LoginMode.SupportsTournamania ||
                                    _dynamicConfig.Get<bool>("tournamania:available_in_sa");

            var mode = ContestPanelMode.SaIsForbidden;
            if (canGetTournamania)
            {
                if (isSatisfiedTheLevel)
                {
                    mode = contestIsRunning ? ContestPanelMode.ContestIsRunning : ContestPanelMode.ContestIsNotRunning;
                }
                else
                {
                    mode = ContestPanelMode.LevelIsNotEnough;
                }
            }

            _panel.ShowState(mode, contestIsRunning);
            _panel.SetMinLevel(minLevel, isSatisfiedTheLevel, !canGetTournamania);
        }

        /// <summary>
        /// Sets the panel mode even for a dead controller and stops there. A running contest
        /// rebuilds the model, starts both timers, subscribes and shows it. A stopped contest
        /// finishes the shown one, or only stops the timers if nothing was shown.
        /// </summary>
        private void UpdateInfo(ContestInfoResponse response)
        {
            var contestIsRunning = IsContestRunning(response);
            UpdatePanel(contestIsRunning);
            if (!IsControllerAlive)
            {
                return;
            }

            UnsubscribeFromCurrentContest();
            if (contestIsRunning)
            {
                // When a contest is already shown, its end time is passed to the builder;
                // otherwise DateTime.MaxValue is passed.
                _currentContest = _contestModelBuilder.BuildContest(response, GameId,
                    _currentContest != ContestInfoModel.Empty ? _currentContest.EndTime : DateTime.MaxValue);
                _updateContestInfoTimer.Start();
                _refreshTimer.Start();
                SubscribeToCurrentContest();
                _panel.ShowRunningContest(_currentContest);
            }
            else
            {
                if (_currentContest != ContestInfoModel.Empty)
                {
                    OnContestFinish();
                }
                else
                {
                    _updateContestInfoTimer.Stop();
                    _refreshTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Records the id, stops both timers, resets to Empty and shows the not-running mode. The
        /// end panel appears only when the user is eligible and the service is not in maintenance.
        /// </summary>
        private void OnContestFinish()
        {
            Log.Info(LogCategory.Machine | LogCategory.Feature, $"Contest {_currentContest.Id} finished");
            _panel.StopAceIndication();
            _finishedContests.Add(_currentContest.Id);
            _refreshTimer.Stop();
            _updateContestInfoTimer.Stop();
            _currentContest = ContestInfoModel.Empty;
            UpdatePanel(false);
            if (AvailabilityMode == ContestAvailabilityMode.Available && !_tournamaniaService.IsMaintenance)
            {
                _panel.PanelsContainer_ShowEndPanel();
            }
        }

        /// <summary>
        /// Always fetches info by GameId; contestId is only checked against _finishedContests. It
        /// returns silently once stopped, and skips null or Empty responses.
        /// </summary>
        private async Task LoadContestInfo(long contestId)
        {
            var contestInfo = await _tournamaniaService.GetContestsInfo(GameId, 3, 3, true);
            if (StopToken.IsCancellationRequested)
            {
                return;
            }

            if (!_finishedContests.Contains(contestId) && contestInfo != ContestInfoResponse.Empty &&
                contestInfo != null)
            {
                await _tournamaniaService.WatchContest(_contestModelBuilder.BuildContest(contestInfo, GameId,
                    DateTime.MaxValue));
                UpdateInfo(contestInfo);
            }
        }

        private void OnHistoryBtnClicked()
        {
            DispatchBubblingEvent(new OpenArenaEvent(ArenaDestination.CompletedTournaments));
        }

        public void WithSnakeButton()
        {
            _panel.ShowSnakeButton();
        }

        /// <summary>
        /// The covered width is reported only while Tournamania is meant to be shown.
        /// </summary>
        private void PanelWidthChanged()
        {
            if (_isTournomaniaShouldShow)
            {
                OnStateChange(_panel.CoveredWidth);
            }
        }

        /// <summary>
        /// Removing each handler before adding it keeps a single subscription per handler across
        /// repeated OnStart calls.
        /// </summary>
        private void RefreshView()
        {
            _panel.Hidden = !_isTournomaniaShouldShow;

            PanelWidthChanged();

            if (_isTournomaniaShouldShow)
            {
                _tournamaniaService.ServerMaintenanceChanged -= ContestApiOnServerMaintenanceChanged;
                _tournamaniaService.TournamentsUpdated -= TournamaniaServiceOnTournamentsUpdated;
                _tournamaniaService.ServerMaintenanceChanged += ContestApiOnServerMaintenanceChanged;
                _tournamaniaService.TournamentsUpdated += TournamaniaServiceOnTournamentsUpdated;
            }
            else
            {
                _tournamaniaService.ServerMaintenanceChanged -= ContestApiOnServerMaintenanceChanged;
                _tournamaniaService.TournamentsUpdated -= TournamaniaServiceOnTournamentsUpdated;
            }
        }

        public override ILeftSidePanel Panel
        {
            get { return _panel; }
        }

        private enum ContestAvailabilityMode
        {
            Available,
            ClosedForStandalone,
            ClosedForLevel
        }

        /// <summary>
        /// Evaluated on every read, so it reflects the current level and config, and it logs the
        /// outcome each time. The standalone check comes first, so a low-level standalone user gets
        /// ClosedForStandalone.
        /// </summary>
        private ContestAvailabilityMode AvailabilityMode
        {
            get
            {
                if (!(_gameSession.LoginMode.SupportsTournamania ||
                      _dynamicConfig.Get<bool>("tournamania:available_in_sa")))
                {
                    Log.Debug(LogCategory.Feature, "Tournamania is closed for standalone mode.");
                    return ContestAvailabilityMode.ClosedForStandalone;
                }

                var minLevel = _dynamicConfig.Get<int>("tournamania:min_level");
                if (_userInfoProvider.UserLevel < minLevel)
                {
                    Log.Debug(LogCategory.Feature, "Tournamania is closed for user due to his low level.");
                    return ContestAvailabilityMode.ClosedForLevel;
                }

                Log.Debug(LogCategory.Feature, "Tournamania is available for user.");
                return ContestAvailabilityMode.Available;
            }
        }
    }
}
