/*
 * Opens a browser page of cheats for the running slot or bonus game, and closes it again when the
 * game, the bonus or the page itself ends. Event bus handlers record the current game id, whether
 * a slot is ready, and the running bonus type and guid in fields. An open request passes only when
 * both configured URLs are set, no dialog is showing, and a slot, a bonus type or an explicit game
 * id is present. The dialog is built and shown on the main thread with a URL of session, user,
 * machine and service values. It is removed when the user closes it, when the page navigates to
 * the close parameter, or on dispose.
 */
using System;
using System.Collections.Generic;
using Autofac;
using Browser.Ng;
using Browser.Ng.Dialogs;
using Browser.Ng.Models;
using BonusGame.Api.Model.Dto;
using DynamicConfig;
using EventBus;
using EventBus.Extensions;
using EventBus.Events.Data;
using Evtero;
using Evtero.Threading;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.View;
using BRITEVEX.Cheat.Contracts;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Contracts.Session;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.Shared.Dev.Infrastructure.CodeContracts;
using BRITEVEX.Shared.Dev.Infrastructure.Disposable;
using XLog;
using System.Linq;
using Evtero.Src.Utils;

namespace BRITEVEX.Cheat.Controller
{
    /// <summary>
    /// Cheat panel form controller
    /// </summary>
    public class CheatController : UIControllerWithResultBase<Unit>
    {
        private static readonly Logger Log = LogManager.Default.GetLogger("SCFController");
        private readonly IBrowserPlatformServices _browserPlatformServices;
        private readonly IEventBusService _eventBusService;
        private readonly IGameSession _gameSession;
        private readonly ControllerFactory _controllerFactory;
        private readonly IThreadEnvironment _mainThreadEnvironment;
        private readonly IThreadEnvironment _gameThreadEnvironment;
        private readonly CompositeDisposableObject _disposableScope;
        private readonly string _pageUrl;
        private readonly string _serviceUrl;
        /// <summary>
        /// Empty means no bonus is running; bonus events set it and bonus end events clear it.
        /// </summary>
        private string _bonusType = string.Empty;
        private string _bonusUid = string.Empty;
        /// <summary>
        /// While no slot is ready, _gameOpen is false and _gameId is UndefinedGameId; OnSlotReady
        /// sets both.
        /// </summary>
        private bool _gameOpen;
        private int _gameId;
        /// <summary>
        /// Non-null while a panel is showing, which also blocks a second open request.
        /// </summary>
        private IBrowserDialog _browserDialog;
        /// <summary>
        /// Set only by an open request that carries a game id; its GameId then overrides every
        /// other machine id, and each close clears it.
        /// </summary>
        private OpenCheatDto _cheatDto;

        private const int UndefinedGameId = -1;
        /// <summary>
        /// Query parameter handed to the page; a navigation to a URL containing closeBrowser=true
        /// closes the panel.
        /// </summary>
        private const string CloseParam = "closeBrowser";

        /// <summary>
        /// Game ids listed here get a cheat list as machineId instead of the numeric id, and the
        /// mapped name is sent as the type parameter.
        /// </summary>
        private readonly Dictionary<int, string> IdToMaasMachinesServiceMapping =
            new Dictionary<int, string>
            {
                {483, "mariachi"},
                {512, "silver-lion-coin-grab"},
                {11512, "silver-lion-coin-grab-sloto-quest"},
                {522, "snakes-n-ladders-social-slot"},
                {524, "farm-invaders"},
                {526, "feature-builder-lucys-cruise"},
                {527, "maas-machine-dollar-zeus"},
                {528, "puss-in-fancy-shoes"},
                {530, "silver-lion-july"},
                {531, "super-bucks"},
                {11524, "farm-invaders"},
                {11527, "maas-machine-dollar-zeus"},
                {11528, "puss-in-fancy-shoes"},
                {11530, "silver-lion-july-sloto-quest"}
            };

        /// <summary>
        /// Sent as machineId for mapped games that are not in the REELS_/FREE_SPINS_ list in
        /// GetGameId.
        /// </summary>
        private readonly string DefaultCheatsForMaasMachine = "REELS,COMMUNITY_JACKPOT";

        public CheatController(UIFactory uiFactory,
            FadeOverlayFactory fadeOverlayFactory,
            IBrowserPlatformServices browserPlatformServices,
            IEventBusService eventBusService,
            IGameSession gameSession,
            IDynamicConfig dynamicConfig,
            Game game,
            ControllerFactory controllerFactory)
            : base(uiFactory, fadeOverlayFactory)
        {
            CodeContract.NotNull(fadeOverlayFactory, nameof(fadeOverlayFactory));
            CodeContract.NotNull(eventBusService, nameof(eventBusService));
            CodeContract.NotNull(browserPlatformServices, nameof(browserPlatformServices));
            CodeContract.NotNull(gameSession, nameof(gameSession));
            CodeContract.NotNull(dynamicConfig, nameof(dynamicConfig));
            CodeContract.NotNull(game, nameof(game));
            CodeContract.NotNull(controllerFactory, nameof(controllerFactory));

            _browserPlatformServices = browserPlatformServices;
            _eventBusService = eventBusService;
            _gameSession = gameSession;
            _controllerFactory = controllerFactory;
            _mainThreadEnvironment = game.Platform.MainThreadEnvironment;
            _gameThreadEnvironment = game.Platform.GameThreadEnvironment;
            _disposableScope = new CompositeDisposableObject();

            _browserDialog = null;

            // A missing key yields an empty URL, which makes VerifyOpenPanelConditions refuse
            // every open request.
            _pageUrl = GetConfigUrl(dynamicConfig, "scf:page_url");
            _serviceUrl = GetConfigUrl(dynamicConfig, "scf:service_url");
            UpdateGameData(UndefinedGameId, false);
        }

        /// <summary>
        /// Returns the configured value, or an empty string when the key is absent, so callers
        /// compare against string.Empty.
        /// </summary>
        private string GetConfigUrl(IDynamicConfig dynamicConfig, string key)
        {
            string value;
            if (!dynamicConfig.TryGet(key, out value))
            {
                value = string.Empty;
            }

            return value;
        }

        #region Initialize

        protected override void OnInitialize()
        {
            Log.Debug("OnInitialize called...");

            // The child controller publishes OpenCheatPanel on a swipe gesture, and the
            // subscriptions below handle that event.
            var cheatPanelActivationController = _controllerFactory.CreateEx<CheatPanelActivationController>().WithCanvas(Canvas).WithContext(ViewContext).Build();
            AddController(cheatPanelActivationController);

            // Each subscription is added to _disposableScope so that OnDispose drops them
            // together; the OpenCheatPanel event name is subscribed with two payload types.
            _disposableScope.Append(_eventBusService.Subscribe<SimpleData>("SM.Cheat", "OpenCheatPanel", OpenCheatPanel));
            _disposableScope.Append(_eventBusService.SubscribeDeserializableData<OpenCheatDto>("SM.Cheat", "OpenCheatPanel", OpenCheatPanelWithArgs));
            _disposableScope.Append(_eventBusService.Subscribe<int>("SM.Machines:SlotActivities", "SlotReady", OnSlotReady));
            _disposableScope.Append(_eventBusService.SubscribeSimple("SM.Machines:SlotActivities", "SlotDisposed", OnSlotDisposed));
            _disposableScope.Append(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameStarted", OnBonusGameStarted));
            _disposableScope.Append(_eventBusService.Subscribe<BonusGameData>("SM.BonusGame", "BonusGameEnded", OnBonusGameEnded));
            // A bonus that can't start is handled the same way as a finished one.
            _disposableScope.Append(_eventBusService.SubscribeSimple("SM.SocialBonus", "SocialBonusGameCantBeStarted", OnSocialBonusFinished));
            _disposableScope.Append(_eventBusService.SubscribeDeserializableData<SocialBonusStepData>("SM.SocialBonus", "SocialBonusStep", OnSocialBonusPlay));
            _disposableScope.Append(_eventBusService.SubscribeDeserializableData<SocialBonusWonDto>("SM.SocialBonus", "SocialBonusWasWon", OnBonusGameTriggered));
        }

        private void OnBonusGameTriggered(SocialBonusWonDto triggerDto)
        {
            _bonusType = triggerDto.BonusType;
        }

        private void OnSocialBonusPlay(SocialBonusStepData stepData)
        {
            // On the final step the bonus type is cleared and the panel is closed, instead of
            // keeping the type of the last step.
            if (stepData.GameOver)
            {
                OnSocialBonusFinished();
                return;
            }
            _bonusType = stepData.Type;
        }

        private void OnSocialBonusFinished()
        {
            _bonusType = string.Empty;
            CloseCheatPanel();
        }

        protected override void OnStart()
        {
        }

        protected override void OnStop()
        {
        }

        #endregion
        #region Deinitialize

        protected override void OnDispose()
        {
            Log.Debug("OnDispose called...");

            // Game state is reset before closing, so no later open request passes the conditions
            // after disposal.
            UpdateGameData(UndefinedGameId, false);
            CloseCheatPanel();
            _disposableScope.Dispose();
            _disposableScope.Clear();
        }

        #endregion
        #region EventBus event handlers

        /// <summary>
        /// Clears both bonus fields, so the next URL has no gameGuid and the machine id falls back
        /// to the game id.
        /// </summary>
        private void OnBonusGameEnded(BonusGameData bonusGameData)
        {
            _bonusType = string.Empty;
            _bonusUid = string.Empty;
            CloseCheatPanel();
        }

        private void OnBonusGameStarted(BonusGameData bonusGameData)
        {
            _bonusType = bonusGameData.Type;
            _bonusUid = bonusGameData.Guid;
        }

        private void OnSlotReady(int gameId)
        {
            UpdateGameData(gameId, true);
        }

        private void OnSlotDisposed()
        {
            UpdateGameData(UndefinedGameId, false);
            CloseCheatPanel();
        }

        /// <summary>
        /// The dto is stored before opening so that GetGameId uses its GameId; a non-null dto also
        /// satisfies the open condition by itself.
        /// </summary>
        private void OpenCheatPanelWithArgs(OpenCheatDto cheatDto)
        {
            Log.Debug("Open SCF Page with args called...");
            _cheatDto = cheatDto;
            OpenCheatPanel(new SimpleData());
        }

        private void OpenCheatPanel(SimpleData args)
        {
            Log.Debug("Open SCF Page called...");

            if (VerifyOpenPanelConditions())
            {
                // Published before the dialog exists, because the dialog is created later on the
                // main thread.
                _eventBusService.Publish("SM.Cheat", "CheatPanelOpened", new SimpleData());
                ExecuteSafe(OpenCheatPanelInternal, Guard.ThreadType.Main, _mainThreadEnvironment);
            }
            else
            {
                Log.Error("SCF Page can't be opened (conditions filed)");
            }
        }

        #endregion
        #region Logic

        private void OpenCheatPanelInternal()
        {
            CreateBrowserDialog();
            _browserDialog.Show();

            Log.Debug("SCF Page opened...");
        }

        /// <summary>
        /// Example: with both URLs set and a slot ready with id 483, the result is true; after
        /// OnSlotDisposed, with no bonus and no dto, it is false.
        /// </summary>
        private bool VerifyOpenPanelConditions()
        {
            return _browserDialog == null && _pageUrl != string.Empty &&
                   _serviceUrl != string.Empty && (_gameOpen || !string.IsNullOrEmpty(_bonusType) || _cheatDto != null);
        }

        private void CreateBrowserDialog()
        {
            var browserDialogMessages = new DialogMessages {RetryMessage = "Retry"};
            var url = GenerateDialogUrl();
            var timeout = TimeSpan.FromMilliseconds(5000);
            _browserDialog = _browserPlatformServices.CreateBrowserDialog(url, timeout, browserDialogMessages);

            ConfigureBrowserDialogSize();
            // Handlers are attached right after creation and removed in RemoveBrowserDialog before
            // the field is cleared.
            Subscribe();
        }

        /// <summary>
        /// Example: _gameId 483 with no dto gives machineId=REELS,COMMUNITY_JACKPOT and
        /// type=mariachi, while _gameId 100 with bonus type X gives machineId=X and no type;
        /// gameGuid is appended only while a bonus guid is known.
        /// </summary>
        private string GenerateDialogUrl()
        {
            bool isMaasMachine = IdToMaasMachinesServiceMapping.ContainsKey(_gameId);

            var gameId = GetGameId(isMaasMachine);
            var url = $"{_pageUrl}?" +
                      $"sessionId={_gameSession.SessionId}&" +
                      $"userId={_gameSession.UserId}&" +
                      $"machineId={gameId}&" +
                      $"serviceUrl={_serviceUrl}&" +
                      $"closeParam={CloseParam}";
            if (isMaasMachine)
                url += $"&type={IdToMaasMachinesServiceMapping[_gameId]}";

            if (!string.IsNullOrEmpty(_bonusUid))
                url += $"&gameGuid={_bonusUid}";

            return url;
        }

        /// <summary>
        /// Priority order: the dto GameId, then a cheat list for mapped games, then the running
        /// bonus type, then the numeric game id; for example, 524 gives REELS_524,FREE_SPINS_524.
        /// </summary>
        private string GetGameId(bool isMaasMachine)
        {
            if (_cheatDto != null)
                return _cheatDto.GameId;

            string result;
            if (isMaasMachine)
            {
                // Ids in this array get reel and free-spin cheats tagged with the id; other mapped
                // ids, such as 512, 530 or 11530, get the default list.
                result = new int[] {522, 524, 526, 527, 528, 531, 11524, 11528, 11527}.Contains(_gameId)
                    ? $"REELS_{_gameId},FREE_SPINS_{_gameId}"
                    : DefaultCheatsForMaasMachine;
            }
            else
                result = string.IsNullOrEmpty(_bonusType) ? _gameId.ToString() : _bonusType;

            return result;
        }

        /// <summary>
        /// Insets the dialog by half of 40 on each side, so a max size of 1000x800 gives bounds at
        /// (20,20) sized 960x760.
        /// </summary>
        private void ConfigureBrowserDialogSize()
        {
            var deltaMargin = 40;
            var screenSize = _browserDialog.MaxSize;
            _browserDialog.Bounds = new Rectangle(deltaMargin / 2f, deltaMargin / 2f,
                screenSize.Width - deltaMargin, screenSize.Height - deltaMargin);
            _browserDialog.Dim = 0.5f;
        }

        /// <summary>
        /// _cheatDto is cleared on every call, even when no dialog is showing; CheatPanelClosed is
        /// published at once, while the removal itself may still be queued on the main thread.
        /// </summary>
        private void CloseCheatPanel(CloseCheatPanelType closeType = CloseCheatPanelType.Default)
        {
            _cheatDto = null;
            if (_browserDialog != null)
            {
                Log.Debug("CloseCheatPanel called...");
                ExecuteSafe(() => RemoveBrowserDialog(closeType), Guard.ThreadType.Main, _mainThreadEnvironment);
                _eventBusService.Publish("SM.Cheat", "CheatPanelClosed", new SimpleData());
            }
        }

        /// <summary>
        /// The null check covers a second queued removal that runs after the first one has already
        /// cleared the field.
        /// </summary>
        private void RemoveBrowserDialog(CloseCheatPanelType closeType)
        {
            if (_browserDialog == null)
            {
                return;
            }

            Unsubscribe();

            // SkipBrowserClose is used when the dialog has already closed itself, so Close is not
            // called on it again.
            if (closeType == CloseCheatPanelType.Default)
            {
                _browserDialog.Close();
            }

            _browserDialog = null;
        }

        #endregion
        #region Subsribtion. BrowserDialog event handlers.

        private void Subscribe()
        {
            _browserDialog.Closed += OnBrowserDialogClosed;
            _browserDialog.Control.UrlNavigating += OnUrlNavigating;
            _browserDialog.Control.UrlNavigated += OnUrlNavigated;
        }

        private void Unsubscribe()
        {
            _browserDialog.Closed -= OnBrowserDialogClosed;
            _browserDialog.Control.UrlNavigating -= OnUrlNavigating;
            _browserDialog.Control.UrlNavigated -= OnUrlNavigated;
        }

        private void UpdateGameData(int gameId, bool state)
        {
            _gameId = gameId;
            _gameOpen = state;
        }

        /// <summary>
        /// Queues the action asynchronously when called off the required thread and otherwise runs
        /// it inline, so a caller can't assume it has run when this returns.
        /// </summary>
        void ExecuteSafe(Action action, Guard.ThreadType type, IThreadEnvironment threadEnvironment)
        {
            if (Guard.GetThreadType() != type)
            {
                void action2() => threadEnvironment.MarshalAsync(action);
                action2();
            }
            else
            {
                action();
            }
        }

        /// <summary>
        /// A URL containing closeBrowser=true marks the navigation as handled and closes the panel;
        /// the method returns whether it matched.
        /// </summary>
        private bool TrackClosePanelUrlParams(NavigatingEventArgs arg)
        {
            var redirect = arg.Url.Contains($"{CloseParam}=true");
            if (redirect)
            {
                arg.Handled = true;
                CloseCheatPanel();
            }

            return redirect;
        }
        #endregion
        #region BrowserDialog event handlers

        private void OnBrowserDialogClosed()
        {
            Log.Debug("SCF Page closed called...");

            CloseCheatPanel(CloseCheatPanelType.SkipBrowserClose);
        }

        private void OnUrlNavigating(NavigatingEventArgs arg)
        {
            TrackClosePanelUrlParams(arg);
        }  
        
        /// <summary>
        /// Wraps the finished URL so that the same close check also runs after navigation.
        /// </summary>
        private void OnUrlNavigated(string url)
        {
            TrackClosePanelUrlParams(new NavigatingEventArgs(url));
        }
        #endregion

        /// <summary>
        /// Default closes the dialog; SkipBrowserClose only unsubscribes the handlers and clears
        /// the field.
        /// </summary>
        enum CloseCheatPanelType
        {
            Default,
            SkipBrowserClose
        }
    }
}
