/*
 * Drives the friend scoreboard shown inside a bottom placeholder view. It creates a
 * FriendScoreboardPanel once the "scoreboard" remote assets are present, either during
 * initialization or after downloading them when the panel is toggled, and then enables the friends
 * button. Scores are reloaded when the placeholder opens, when the panel is pulled to another
 * place, or when its mode changes. Each reload first cancels the one before it and then draws
 * under a one-slot semaphore. ScoreboardPlaceholder must be assigned before OnInitialize sets
 * HaveFriendsPermission and before OnStart runs, because Game and the panel wiring read it.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core;
using Core.Events;
using Core.Network;
using Core.Utils;
using DynamicConfig;
using EventBus;
using Nito.AsyncEx;
using Evtero;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.View;
using BRITEVEX.Arena.Arena.Events;
using BRITEVEX.Arena.Panels.Bottom.Scoreboard;
using BRITEVEX.Arena.Panels.UI;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Contracts.Parameters;
using BRITEVEX.CommonViews.Popups.Social.Contracts;
using BRITEVEX.Contracts.Session;
using BRITEVEX.FriendScoreboard.API.Model;
using BRITEVEX.RemoteResourcesExtensions.Assets;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.FriendScoreboard;
using BRITEVEX.SocialLogin.API.Controller;
using BRITEVEX.TextResources;
using SocialNetwork;
using SocialNetwork.Permissions;
using XLog;

namespace BRITEVEX.Arena.FriendScoreboard
{
    using Game = Evtero.Game;
    public class FriendScoreboardController : UIControllerBase, ICommandFactoryAware
    {
        private readonly IRemoteAssetsHandler _assetsHandler;
        /// <summary>
        /// Cancelled at the start of every reload before that reload reads its token; each reload
        /// checks the token it read, so it drops out once a newer reload has begun.
        /// </summary>
        private readonly RepeatableCancellationTokenSource _cancellationTokenSource = new RepeatableCancellationTokenSource();
        private readonly IControllerFactory _controllerFactory;
        private readonly ISocialNetwork _socialNetwork;
        private readonly IPermissionsManager _permissionsManager;
        private readonly INetworkStatusMonitor _networkStatusMonitor;
        private readonly ICommandFactory _commandFactory;
        private readonly IGameSession _gameSession;
        private readonly FriendScoreboardApiFacade _friendScoreboardApiFacade;
        private readonly IExecutionStrategies _executionStrategies;
        private readonly IEventBusService _eventBusService;
        private readonly ILoginModeProvider _loginModeProvider;
        private readonly FriendScoreboardViewModel _friendScoreboardViewModel = new FriendScoreboardViewModel();

        /// <summary>
        /// One-slot lock that lets only one reload fetch and draw at a time; LockAsync from
        /// Nito.AsyncEx waits without blocking the thread.
        /// </summary>
        private readonly SemaphoreSlim _showSemaphore = new SemaphoreSlim(1);

        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(FriendScoreboardController));

        private FriendScoreboardPanel _friendScoreboardPanel;

        private IFriendScoreboardView _scoreboardPlaceholder;
        private readonly ScoreboardEventsAggregator _scoreboardEventsAggregator;

        private const FriendScoreboardMode DefaultMode = FriendScoreboardMode.Default;
        /// <summary>
        /// Place asked for when the scoreboard is opened or its mode changes.
        /// </summary>
        private const int DefaultRequestedPlace = 0;
        /// <summary>
        /// Wait limit handed to RequestAndWait for the asset download, read once from the
        /// scoreboard:packages_download_timeout_sec config key.
        /// </summary>
        private readonly int _maxTimeToLoadAssets;

        /// <summary>
        /// Null until OnInitialize has checked the login mode and, where needed, the stream
        /// permission.
        /// </summary>
        private bool? _haveFriendsPermission;
        private bool _haveAssets;

        /// <summary>
        /// Place the next reload asks for. Pulls set it, opening and mode changes reset it to
        /// DefaultRequestedPlace, and each successful load replaces it with the view model's
        /// RequestedPlace.
        /// </summary>
        private int _currentRequestedPlace;

        private FriendScoreboardPromotionsBehavior _friendScoreboardPromotionsBehavior;

        /// <summary>
        /// Model exactly as returned by the facade; CanPullLeft and CanPullRight read it rather
        /// than the view model.
        /// </summary>
        private FriendScoreboardModel _lastScoreboardUnpaddedModel;

        public FriendScoreboardController(IOverlayFactory overlayFactory, IControllerFactory controllerFactory,
                                          ISocialNetwork socialNetwork, IPermissionsManager permissionsManager, INetworkStatusMonitor networkStatusMonitor,
                                          ICommandFactory commandFactory, IDynamicConfig dynamicConfig, IUIFactory uiFactory, IGameSession gameSession,
                                          IRemoteAssetsHandler assetsHandler, FriendScoreboardApiFacade friendScoreboardApiFacade, ScoreboardEventsAggregator scoreboardEventsAggregator, IExecutionStrategies executionStrategies, IEventBusService eventBusService, ILoginModeProvider loginModeProvider) : base(uiFactory, overlayFactory)
        {
            _assetsHandler = assetsHandler;
            _controllerFactory = controllerFactory;
            _socialNetwork = socialNetwork;
            _permissionsManager = permissionsManager;
            _networkStatusMonitor = networkStatusMonitor;
            _gameSession = gameSession;
            _friendScoreboardApiFacade = friendScoreboardApiFacade;
            _scoreboardEventsAggregator = scoreboardEventsAggregator;
            _executionStrategies = executionStrategies;
            _eventBusService = eventBusService;
            _loginModeProvider = loginModeProvider;
            _commandFactory = commandFactory;
            // The view model the panel draws gets PadTo 21; the pull checks use
            // _lastScoreboardUnpaddedModel instead of this view model.
            _friendScoreboardViewModel.PadTo = 21;
            _maxTimeToLoadAssets = dynamicConfig.Get<int>("scoreboard:packages_download_timeout_sec");
        }

        public ICommandFactory CommandFactory => _commandFactory;

        public override bool HasFastInitialization => true;

        /// <summary>
        /// Forwards to the placeholder's flag, so it throws a NullReferenceException if
        /// ScoreboardPlaceholder has not been set.
        /// </summary>
        private bool FriendsButtonEnabled
        {
            get { return ScoreboardPlaceholder.FriendsButtonEnabled; }
            set { ScoreboardPlaceholder.FriendsButtonEnabled = value; }
        }

        /// <summary>
        /// Reads the placeholder, so it is only usable after ScoreboardPlaceholder is assigned.
        /// </summary>
        private Game Game => _scoreboardPlaceholder.GetGame;

        /// <summary>
        /// Can be assigned once; a second assignment throws, so the state-changed handler is
        /// subscribed only once.
        /// </summary>
        public IFriendScoreboardView ScoreboardPlaceholder
        {
            get { return _scoreboardPlaceholder; }
            set
            {
                if (_scoreboardPlaceholder != null)
                {
                    throw new InvalidOperationException("Don't change bottom panel");
                }
                _scoreboardPlaceholder = value;
                _scoreboardPlaceholder.PlaceholderStateChanged += OnBottomPanelPlaceholderStateChanged;
            }
        }

        /// <summary>
        /// Setting it re-evaluates the friends button right away on the calling thread.
        /// </summary>
        private bool HaveAssets
        {
            get { return _haveAssets; }
            set
            {
                _haveAssets = value;
                UpdateFriendsButtonState();
            }
        }

        /// <summary>
        /// Setting it routes the button update through ContextMarshaller onto the placeholder's
        /// Game.
        /// </summary>
        private bool? HaveFriendsPermission
        {
            get { return _haveFriendsPermission; }
            set
            {
                _haveFriendsPermission = value;
                ContextMarshaller.MarshalAsync(Game, UpdateFriendsButtonState);
            }
        }

        /// <summary>
        /// If the assets are already local, the panel is created first, and the method stops if
        /// disposal was requested meanwhile. The permission flag is then computed, and TogglePanel
        /// is subscribed until DisposeToken is cancelled.
        /// </summary>
        protected override async void OnInitialize()
        {
            if (_assetsHandler.IsAssetsAvailable("scoreboard"))
            {
                _friendScoreboardPanel = await CreateScoreboard(DisposeToken);
                if (DisposeToken.IsCancellationRequested)
                {
                    return;
                }
            }
            var hasPermission = true;
            // Stream permission is only asked for in login modes that require permissions;
            // otherwise it counts as granted and the flag follows HasSocialProfile alone.
            if (_gameSession.LoginMode.RequiresPermissions)
            {
                hasPermission = await _permissionsManager.HasPermissionAsync(Permission.Stream);
            }
            HaveFriendsPermission = _gameSession.LoginMode.HasSocialProfile && hasPermission;
            _scoreboardEventsAggregator.TogglePanel.SubscribeWithCancellation(OnToggleScoreboardPanel, DisposeToken);
        }

        /// <summary>
        /// Finishes a panel created in OnInitialize: icons load on a worker thread, the panel is
        /// attached and initialized, and HaveAssets then enables the button, with an alive check
        /// after each await. The promotions behavior is attached at the end even when no panel
        /// exists.
        /// </summary>
        protected override async void OnStart()
        {
            if (_friendScoreboardPanel != null)
            {
                await Task.Run(() => _friendScoreboardPanel.InitIcons(StopToken));
                if (!IsControllerAlive)
                {
                    return;
                }
                await AddAndInitializeScoreboard(_friendScoreboardPanel);
                if (!IsControllerAlive)
                {
                    return;
                }
                HaveAssets = true;
            }
            _friendScoreboardPromotionsBehavior = new FriendScoreboardPromotionsBehavior(_scoreboardPlaceholder);
            _scoreboardPlaceholder.ScoreboardBehavior = _friendScoreboardPromotionsBehavior;
        }

        protected override void OnStop()
        {
            // Removes the panel from the placeholder in Kill mode; the panel object itself is
            // disposed later in OnDispose.
            ScoreboardPlaceholder.RemoveScoreboard(_friendScoreboardPanel, ComponentRemoveMode.Kill);
        }

        protected override void OnDispose()
        {
            _cancellationTokenSource.Dispose();
            if (_friendScoreboardPanel != null)
            {
                // Removes the handlers that CreateScoreboard added before the panel is disposed.
                _friendScoreboardPanel.PulledToPosition -= OnPulled;
                _friendScoreboardPanel.ModeChanged -= OnScoreboardPanelOnModeChanged;
            }
            _friendScoreboardPanel.DisposeIfNotNull();
        }

        /// <summary>
        /// Handles the aggregator's TogglePanel event: it first tries to fetch assets and build the
        /// panel, then toggles the placeholder or reports that the feature is unavailable.
        /// </summary>
        private async void OnToggleScoreboardPanel()
        {
            await PrepareResources();
            await TryToTogglePanel();
        }

        private async Task PrepareResources()
        {
            // The overlay handle is disposed when the block ends, including when an await inside
            // throws.
            using (OverlayFactory.Show(ViewContext))
            {
                var assetsDownloaded =
                    await _assetsHandler.RequestAndWait("scoreboard", StopToken, _maxTimeToLoadAssets);
                // The panel is built only the first time. If it already exists from OnInitialize
                // or an earlier toggle, the download result is not acted on.
                if (IsControllerAlive && _friendScoreboardPanel == null &&
                    assetsDownloaded)
                {
                    await CreateAndAddScoreboard();
                    HaveAssets = true;
                }
            }
        }

        /// <summary>
        /// When a panel exists, this opens or closes the placeholder. Otherwise
        /// ContactSupportCommand runs with a popup built from TitleSorry,
        /// FeatureCurrentlyNotAvailable and the Ok button text.
        /// </summary>
        private async Task TryToTogglePanel()
        {
            if (!IsControllerAlive)
            {
                return;
            }
            if (HaveAssets)
            {
                await ScoreboardPlaceholder.TogglePlaceholder();
                return;
            }

            var header = AppResources.TitleSorry;
            var text = AppResources.FeatureCurrentlyNotAvailable;
            var buttonText = AppResources.Popups_btnName_Ok;
            await _commandFactory.Get<ContactSupportCommand>().Execute(this, new PopupTextDescriptor(header, text, buttonText), ViewContext);
        }

        /// <summary>
        /// Reacts to placeholder transitions and ignores them while the friends button is disabled.
        /// Panel events are blocked during Showing and Hiding, and a close message is shown on
        /// Shown. Reaching Hidden resets the view model, turns tooltips back on and hides the
        /// panel.
        /// </summary>
        private async void OnBottomPanelPlaceholderStateChanged(ScoreboardPlaceholderState oldState, ScoreboardPlaceholderState newState)
        {
            if (!FriendsButtonEnabled)
            {
                return;
            }

            if (newState == ScoreboardPlaceholderState.Hiding || newState == ScoreboardPlaceholderState.Showing)
            {
                _friendScoreboardPanel.BlockEvents = true;
            }
            else
            {
                _friendScoreboardPanel.BlockEvents = false;
            }

            if (newState == ScoreboardPlaceholderState.Shown)
            {
                ScoreboardPlaceholder.ShowCloseMessage();
            }
            // Any transition out of Hidden, such as Hidden to Showing, counts as opening. It
            // reloads from place 0 with justOpened set and tooltips off, and the later Showing to
            // Shown step does not reload again.
            if (oldState == ScoreboardPlaceholderState.Hidden)
            {
                _currentRequestedPlace = DefaultRequestedPlace;
                _friendScoreboardPromotionsBehavior.ShowTooltips = false;
                await UpdateScoreboard(justOpened: true);
            }
            if (newState == ScoreboardPlaceholderState.Hidden)
            {
                _friendScoreboardViewModel.Reset();
                _friendScoreboardPromotionsBehavior.ShowTooltips = true;
                _friendScoreboardPanel.Visible = false;
            }
        }

        /// <summary>
        /// If the model holds exactly one person and the current login mode supports friend
        /// invites, the no-friends view with the play-with-friends button replaces the score list.
        /// </summary>
        private async Task ShowScoreboardPanel(FriendScoreboardViewModel scoreboardViewModel, bool justOpened, CancellationToken cancellationToken)
        {
            if (scoreboardViewModel.TotalPeople == 1 && _loginModeProvider.Current.SupportsFriendInvites)
            {
                Log.Info("No playing friends, showing invite button");
                ShowNoFriends();
                return;
            }

            await _friendScoreboardPanel.ShowScores(scoreboardViewModel, justOpened, cancellationToken);
        }

        /// <summary>
        /// Shows loading placeholders spinning down while a fetch is in flight; this is skipped
        /// once the controller is no longer alive.
        /// </summary>
        private void ShowPlaceholders(SpinDirection spinDirection, bool justOpened)
        {
            if (!IsControllerAlive)
            {
                return;
            }
            _friendScoreboardPanel.Visible = true;
            _friendScoreboardPanel.ShowPlaceholders(spinDirection, justOpened);
        }

        private void ShowNoFriends()
        {
            _friendScoreboardPanel.Visible = true;
            _friendScoreboardPanel.ShowNoFriends();
            ScoreboardPlaceholder.ShowFriendScoreboardButtonPlayWithYourFriends();
        }

        private void ShowStandalone()
        {
            _friendScoreboardPanel.Visible = true;
            _friendScoreboardPanel.ShowStandalone();
            ScoreboardPlaceholder.ShowFriendScoreboardButtonPlayWithYourFriends();
        }

        /// <summary>
        /// On a failed load the panel is hidden and the placeholder's button shows its error state.
        /// </summary>
        private void ShowScoreboardError()
        {
            _friendScoreboardPanel.Visible = false;
            ScoreboardPlaceholder.ScoreboardButtonShowError();
        }

        /// <summary>
        /// Before any load both directions are allowed, and with an empty result neither is.
        /// Pulling left is possible while the lowest loaded place is above 1: places 6 to 26 allow
        /// it, places 1 to 21 do not.
        /// </summary>
        private bool CanPullLeft
        {
            get
            {
                if (_lastScoreboardUnpaddedModel == null)
                {
                    return true;
                }
                if (_lastScoreboardUnpaddedModel.People.Length == 0)
                {
                    return false;
                }
                var minPlace = _lastScoreboardUnpaddedModel.People.Min(p => p.Place);
                return minPlace > 1;
            }
        }

        private bool CanPullRight
        {
            get
            {
                if (_lastScoreboardUnpaddedModel == null)
                {
                    return true;
                }
                if (_lastScoreboardUnpaddedModel.People.Length == 0)
                {
                    return false;
                }
                // Pulling right is possible while the last loaded place is below the total:
                // EndPlace 21 of 30 people allows it, 30 of 30 does not.
                return _lastScoreboardUnpaddedModel.EndPlace < _lastScoreboardUnpaddedModel.TotalPeople;
            }
        }

        /// <summary>
        /// Only Default mode has a button to show. The sole caller receives its mode from the
        /// two-argument UpdateScoreboard, which always passes DefaultMode.
        /// </summary>
        private async Task ShowScoreboardButton(FriendScoreboardMode mode)
        {
            if (mode == FriendScoreboardMode.Default)
            {
                await ScoreboardPlaceholder.ShowFriendScoreboardSpinMore();
            }
            else
            {
                throw new ArgumentOutOfRangeException();
            }
        }

        private async Task CreateAndAddScoreboard()
        {
            Log.Trace("Friend Scoreboard resources downloaded. Creating bottom panel");
            _friendScoreboardPanel = await CreateScoreboard(StopToken);
            if (IsControllerAlive && _friendScoreboardPanel != null)
            {
                await AddAndInitializeScoreboard(_friendScoreboardPanel);
            }
        }

        /// <summary>
        /// Creates the panel hidden and wires the pull, mode-change and login-binding handlers. If
        /// the token is cancelled or creation returns null, the result comes back without that
        /// wiring.
        /// </summary>
        private async Task<FriendScoreboardPanel> CreateScoreboard(CancellationToken token)
        {
            var result = await UIFactory.CreateAndInitializeAsync<FriendScoreboardPanel>(token);
            if (token.IsCancellationRequested || result == null)
            {
                return result;
            }

            result.Visible = false;
            result.PulledToPosition += OnPulled;
            result.ModeChanged += OnScoreboardPanelOnModeChanged;
            BindLoginActions(result);
            return result;
        }

        /// <summary>
        /// Builds a BoundLoginController with the panel's view under the "scoreboard" key in this
        /// view context and registers it through AddController.
        /// </summary>
        private void BindLoginActions(IConnectToLoginModeViewHolder panel)
        {
            var controller = _controllerFactory.CreateEx<BoundLoginController>()
                                               .WithContext(ViewContext)
                                               .Set(c => c.SetData("scoreboard", panel.View))
                                               .Build();
            AddController(controller);
        }

        /// <summary>
        /// A pull to a higher place than the current request is checked with CanPullRight,
        /// otherwise with CanPullLeft. For example, from place 10 a pull to 30 reloads only if the
        /// last loaded place is below the total. Pulls that fail the check are ignored.
        /// </summary>
        private async void OnPulled(int place)
        {
            if (place > _currentRequestedPlace ? CanPullRight : CanPullLeft)
            {
                _currentRequestedPlace = place;
                await UpdateScoreboard();
            }
        }

        private async Task UpdateScoreboard(bool justOpened = false)
        {
            await UpdateScoreboard(justOpened, _currentRequestedPlace, DefaultMode);
        }

        /// <summary>
        /// Loads and shows one page of scores. Logins with a social profile fetch the model for
        /// requestedPlace and draw it; other logins get the standalone connect view without any
        /// request.
        /// </summary>
        private async Task UpdateScoreboard(bool justOpened, int requestedPlace, FriendScoreboardMode mode)
        {
            // Cancelling first makes any older reload still waiting for the lock or for its fetch
            // drop out after this one starts.
            _cancellationTokenSource.Cancel();
            var cancellationToken = _cancellationTokenSource.Token;
            if (_gameSession.LoginMode.HasSocialProfile)
            {
                Log.Info($"Social network login, showing scoreboard");
                Log.Debug("Taking semaphore");
                using (await _showSemaphore.LockAsync())
                {
                    Log.Debug("Took semaphore");
                    // A newer reload began while this one waited for the lock, so this one returns
                    // without drawing.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }
                    // The button animation starts now and runs alongside the fetch; it is awaited
                    // together with the panel at the end.
                    var showScoreboardButtonTask = ShowScoreboardButton(mode);
                    FriendScoreboardModel scoreboardModel;
                    try
                    {
                        ShowPlaceholders(SpinDirection.Down, justOpened);
                        // The fetch runs through TaskUtils.Run and is raced against a task tied to
                        // the cancellation token. If the cancellation task finishes first, the
                        // method returns and the fetch result is dropped.
                        var scoreboardModelPromise = TaskUtils.Run(() => GetScoreboardModel(requestedPlace, mode));
                        var cancelHandlerRunner = TaskUtils.FromCancellationToken(cancellationToken, scoreboardModelPromise);
                        if (await Task.WhenAny(scoreboardModelPromise, cancelHandlerRunner) == cancelHandlerRunner)
                        {
                            return;
                        }
                        scoreboardModel = await scoreboardModelPromise;
                        _friendScoreboardViewModel.Update(scoreboardModel);
                    }
                    catch (AppException ex)
                    {
                        // Only AppException is handled here, by logging it and showing the error
                        // state; any other exception propagates out of this method.
                        Log.Error("Error occured while getting scoreboard data", ex);
                        ShowScoreboardError();
                        return;
                    }

                    // Checked again because cancellation can arrive after the fetch finished and
                    // while the view model was being updated.
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return;
                    }

                    // The raw model is kept for the pull checks, and the current place takes the
                    // view model's RequestedPlace, so the next pull compares against what was
                    // actually loaded.
                    _lastScoreboardUnpaddedModel = scoreboardModel;
                    _currentRequestedPlace = _friendScoreboardViewModel.RequestedPlace;
                    await Task.WhenAll(showScoreboardButtonTask,
                                       ShowScoreboardPanel(_friendScoreboardViewModel, justOpened, cancellationToken));
                }
                Log.Debug("Released semaphore");
            }
            else
            {
                Log.Info($"Standalone login, showing connect button");
                ShowStandalone();
            }
        }

        private Task<FriendScoreboardModel> GetScoreboardModel(int requestedPlace, FriendScoreboardMode mode)
        {
            return
                _friendScoreboardApiFacade.GetLeadersScoreboardInfo(requestedPlace);
        }

        /// <summary>
        /// Attaches the panel to the placeholder before initializing it with the stop token.
        /// </summary>
        private async Task AddAndInitializeScoreboard(FriendScoreboardPanel scoreboardPanel)
        {
            ScoreboardPlaceholder.SetScoreboard(scoreboardPanel);
            await scoreboardPanel.InitializePanel(StopToken);
        }

        /// <summary>
        /// Any mode change restarts from place 0 in DefaultMode, whatever the old and new modes
        /// are.
        /// </summary>
        private async void OnScoreboardPanelOnModeChanged(FriendScoreboardMode old, FriendScoreboardMode current, SpinDirection direction)
        {
            _currentRequestedPlace = DefaultRequestedPlace;
            await UpdateScoreboard();
        }

        /// <summary>
        /// Turns the placeholder's friends button on when HaveAssets is true; both the HaveAssets
        /// and HaveFriendsPermission setters call it.
        /// </summary>
        private void UpdateFriendsButtonState()
        {
            if (HaveAssets)
            {
                FriendsButtonEnabled = true;
            }
        }
    }
}
