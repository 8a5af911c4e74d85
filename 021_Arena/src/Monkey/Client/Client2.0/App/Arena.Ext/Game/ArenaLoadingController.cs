/*
 * Refreshes the game session from the server while an optional load job runs, then reports the
 * outcome through Complete as a LoadResult. OnStart runs UpdateGameState inside a chain of
 * execution strategies that turn failures into LoadingResult values. UpdateGameState builds a task
 * graph where DependsOn<T> names an input by its result type; for example, Update Loyalty consumes
 * the GameFeatures produced by Get Updated Features. The final Update Session node writes every
 * result into GameSession. The ViewContext made in OnInitialize is disposed in OnDispose, and the
 * navigation stack registration made in OnStart is undone in OnStop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Evtero;
using RemoteResources;
using SYDENOR.Common;
using Core;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TasksGraph;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Load;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.EventStreaming;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Loyalty;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Resources;

namespace BRITEVEX.Arena.Game
{
    using PopupTextDescriptor = BRITEVEX.Shared.Common.PopupTextDescriptor;
    /// <summary>
    /// Job and Room are public fields and must be set before the controller starts, because OnStart
    /// and the graph nodes read them.
    /// </summary>
    public class ArenaLoadingController : ControllerWithResultBase<LoadResult>, ICancallable
    {
        readonly LobbyApi _lobbyApi;
        readonly BonusApi _bonusApi;
        readonly GameSession _gameSession;
        readonly RenvatraAnalytics _analytics;
        readonly LoyaltyService _loyaltyService;
        readonly ExecutionStrategies _executionStrategies;
        readonly GamesRepository.Factory _gamesRepositoryFact;
        readonly NavigationStack _navigationStack;
        readonly ViewContext.Factory _viewContextFactory;
        readonly LocalNotificationsScheduler _localNotificationsScheduler;
        readonly IOverlayFactory _overlayFactory;
        readonly UIFactory _uiFactory;
        readonly IRemoteResourceManager<int, RemoteResource> _remoteResourceManager;
        readonly IRemoteResourceProvider<int, RemoteResource> _remoteResourceProvider;
        readonly IGalmeriaService _galmeriaService;
        readonly IApplicationMarketplace _applicationMarketplace;


        /// <summary>
        /// Optional. When null, OnStart treats the load as an already finished task returning false
        /// and never calls Discard.
        /// </summary>
        public ILoadJob Job;
        /// <summary>
        /// Features are fetched from the server only in the Lobby room. A classic room info failure
        /// is fatal only in the Classic room.
        /// </summary>
        public ArenaRoom Room;

        protected static XLog.Logger Log = XLog.LogManager.Default.GetLogger(nameof(ArenaLoadingController));


        public ArenaLoadingController(LobbyApi lobbyApi,
            BonusApi bonusApi,
            GameSession gameSession,
            RenvatraAnalytics analytics,
            LoyaltyService loyaltyService,
            ExecutionStrategies executionStrategies,
            GamesRepository.Factory gamesRepositoryFact,
            NavigationStack navigationStack,
            ViewContext.Factory viewContextFactory,
            LocalNotificationsScheduler localNotificationsScheduler,
            IOverlayFactory overlayFactory,
            UIFactory uiFactory,
            IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
            IRemoteResourceProvider<int, RemoteResource> remoteResourceProvider,
            IGalmeriaService galmeriaService,
            IApplicationMarketplace applicationMarketplace)
        {
            _lobbyApi = lobbyApi;
            _bonusApi = bonusApi;
            _gameSession = gameSession;
            _analytics = analytics;
            _loyaltyService = loyaltyService;
            _executionStrategies = executionStrategies;
            _gamesRepositoryFact = gamesRepositoryFact;
            _navigationStack = navigationStack;
            _viewContextFactory = viewContextFactory;
            _localNotificationsScheduler = localNotificationsScheduler;
            _overlayFactory = overlayFactory;
            _uiFactory = uiFactory;
            _remoteResourceManager = remoteResourceManager;
            _remoteResourceProvider = remoteResourceProvider;
            _galmeriaService = galmeriaService;
            _applicationMarketplace = applicationMarketplace;
        }


        protected override void OnInitialize()
        {
            // Created from Canvas here because the no-internet retry strategy in OnStart needs a
            // ViewContext to show its popup.
            ViewContext = _viewContextFactory(Canvas);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; the outcome reaches them only
        /// through the Complete call at the end.
        /// </summary>
        protected override async void OnStart()
        {
            // Registered before any await so the navigation stack knows this controller for the
            // whole load; OnStop unregisters it.
            _navigationStack.Register(this);

            // The job starts before the state update and is awaited only afterwards, so the two
            // run concurrently.
            var jobTask = Job?.Load(StopToken) ?? Task.FromResult(false);
            // Each With wraps the update. No internet retries with a popup. ForceUpdateException
            // shows the update popup and yields ConnectionError. Recoverable exceptions yield
            // ConnectionError. ClassicRoomInfoException shows a popup and yields
            // ClassicRoomInfoError. Cancellation yields Disposed.
            var loadResult = await Exec.AsyncBlock(async () =>
                {
                    await UpdateGameState();
                    return LoadingResult.Success;
                })
                .With(func => _executionStrategies.RetryIfNoInternetWithPopup(func, ViewContext, LoadingResult.Success, StopToken))
                .With(func => _executionStrategies.ExecuteOnException<ForceUpdateException, LoadingResult>(func, OnForceUpdateRequired, null, LoadingResult.ConnectionError))
                .With(func => _executionStrategies.ReturnOnRecoverableException(func, LoadingResult.ConnectionError))
                .With(func => _executionStrategies.ExecuteOnException<ClassicRoomInfoException, LoadingResult>(func, OnClassicRoomInfoException, null, LoadingResult.ClassicRoomInfoError))
                .With(func => _executionStrategies.ReturnOnException<OperationCanceledException, LoadingResult>(func, LoadingResult.Disposed))
                .Build();
            // wait for the job to finish if it's really running
            try
            {
                await jobTask;
                // The job's work is kept on success and on ClassicRoomInfoError, and discarded
                // otherwise. For example, a ConnectionError with a Job set calls Job.Discard().
                var discard = loadResult != LoadingResult.Success
                    && loadResult != LoadingResult.ClassicRoomInfoError
                    && Job != null;
                if (discard)
                    Job.Discard();
            }
            catch (OperationCanceledException)
            {
                Log.Trace(LogCategory.Application, "Job was cancelled");
                // Cancelling the job overrides whatever result the state update produced.
                loadResult = LoadingResult.Disposed;
            }
            Complete(new LoadResult(this, loadResult));
        }

        private async Task UpdateGameState()
        {
            // These values are captured before the graph runs, because Update Session replaces the
            // session state. oldGameIds later lets the remote resource step tell which games are
            // new.
            var prevUserLevel = _gameSession.UserInfo.level;
            var prevUserTier = (int)_loyaltyService.SocialStatus;
            var oldGameIds = _gameSession.Games.All.Where(g => !g.IsEmbedded).Select(g => g.GameId).ToList();

            #region Preparing loading plan
            // In the Lobby it requests every value of the GameFeature enum. Elsewhere it yields
            // null, which makes GetUpdatedFeatures fall back to the session's current features.
            async Task<FeatureDto[]> GetServerFeatures() =>
                Room == ArenaRoom.Lobby
                    ? await _lobbyApi.GetFeatures(Enum.GetValues(typeof(GameFeature)).Cast<GameFeature>())
                    : null;

            async Task<GetUserInfoResponse> GetUserInfoTask()
            {
                var userInfo = await _lobbyApi.GetUserInfo();

                // A null response becomes an AppException, so the graph fails here instead of
                // passing null into the nodes that depend on user info.
                if (userInfo == null)
                {
                    Log.Warn(LogCategory.Application, "GetUserInfo returned (null) response with errorCode = 0");
                    throw new AppException("GetUserInfo returned (null) response with errorCode = 0");
                }

                return userInfo;
            }

            // Returns the service itself so that the node's result type is LoyaltyService, which
            // is what Sync Galmeria and the remote resource node depend on.
            async Task<LoyaltyService> GetLoyaltyServiceUpdateTask(GameFeatures features)
            {
                await _loyaltyService.Update(false, features);
                return _loyaltyService;
            }
            #endregion

            #region Prepare tasks graphs
            var graph = new TasksGraphBuilder();

            // first fetch the user info from server
            graph.Node("Load User Info").Result(GetUserInfoTask);

            // load in apps
            graph.Node("Load In Apps").Result(() => GetInAppsTask());

            // update loyalty
            graph.Node("Update Loyalty")
                .DependsOn<GameFeatures>()
                .Result(GetLoyaltyServiceUpdateTask);

            // create the updated GameFeatures
            graph.Node("Get Updated Features")
                .With("Load Features if required", GetServerFeatures)
                .Result(features => GetUpdatedFeatures(features));

            // Combines the hourly bonus response with whether the updated features contain
            // HourlyBonusAvailable.
            graph.Node("Update Bonus")
                .With("Load Hourly Bonus", () => _bonusApi.GetHourlyBonus())
                .DependsOn<GameFeatures>()
                .Result((bonusInfo, features) => new BonusModel(bonusInfo,
                    features.Contains(GameFeature.HourlyBonusAvailable)));

            // update galmeria device tags and custom fields
            graph.Node("Sync Galmeria").DependsOn<GetUserInfoResponse>().DependsOn<LoyaltyService>()
                .Result(SyncGalmeria);

            // The repository is built from the fetched games info, the updated features, the fresh
            // user info and the session's login mode.
            graph.Node("Create Game Repository")
                .With("Load Games Info", () => _lobbyApi.GetGamesInfo())
                .DependsOn<GetUserInfoResponse>()
                .DependsOn<GameFeatures>()
                .Result((games, userInfo, features) => _gamesRepositoryFact(games, features,
                    userInfo, _gameSession.LoginMode));

            // Depends on GameFeatures because the request is skipped when SlotoClassicRoom is not
            // enabled.
            graph.Node("Load Classic Room Info")
                .DependsOn<GameFeatures>()
                .Result(GetSlotoClassicInfo);

            // Needs the repository because GetClassicRoomSettings updates its classic games using
            // the user's level.
            graph.Node("Get Classic Room Settings")
                .DependsOn<GetSlotoClassicInfoResponse>()
                .DependsOn<GamesRepository>()
                .DependsOn<GameFeatures>()
                .DependsOn<GetUserInfoResponse>()
                .Result((classicRoomInfo, games, features, userInfo) =>
                    GetClassicRoomSettings(classicRoomInfo, userInfo, games, features));

            // The snapshot taken before the graph (level, tier and old game ids) is passed along
            // with the fresh results.
            graph.Node("Update Remote Resource Manager")
                .DependsOn<GetUserInfoResponse>()
                .DependsOn<GamesRepository>()
                .DependsOn<LoyaltyService>()
                .Result((userInfo, games, loyalty) => UpdateRemoteResourceManager(prevUserLevel,
                    prevUserTier, oldGameIds, games, userInfo, loyalty));

            // The user's first name and the login mode are passed with the bonus model to the
            // notification scheduler.
            graph.Node("Schedule Local Notifications")
                .DependsOn<BonusModel>()
                .DependsOn<GetUserInfoResponse>()
                .Result((bonusModel, userInfo) =>
                    _localNotificationsScheduler.ScheduleBonusNotification(bonusModel, _gameSession.LoginMode,
                    userInfo.first_name));

            // expose the update method within it's own node on can wait for it's result
            graph.Node("Update Session")
                .DependsOn<GetUserInfoResponse, GameFeatures, GamesRepository, ClassicRoomSettings, UserMessage[], BonusModel>()
                .Result(UpdateSessionState);

            // StopToken is supplied as the start cancellation for the graph, and Log is attached
            // so the graph logs through this controller's logger.
            var tasksGraph = graph
                .WithStartCancellation(StopToken)
                .WithLogger(Log).Build();
            #endregion

            try
            {
                Log.Info(LogCategory.Application | LogCategory.Init, "Starting Arena Loading Graph Tasks.");
                await tasksGraph
                    .RunAllTasks();

                Log.Info(LogCategory.Application | LogCategory.Init, "Arena Loading Gpraph Tasks completed.");
            }
            catch (Exception exc)
            {
                // Several nodes can fail at once. Every failure other than the one being rethrown
                // is logged, and the rethrow lets OnStart's strategies map the failure to a
                // LoadingResult.
                var ae = tasksGraph.GetAggregateException();
                foreach (var e in ae.InnerExceptions.Where(e => e != exc))
                    Log.Error(LogCategory.Application | LogCategory.Init, e.Message, e);
                throw;
            }
        }

        /// <summary>
        /// Only features listed in supportedUpdateFeatures, currently SlotoClassicRoom, are added
        /// or removed from the server list; every other session feature is kept as is. For example,
        /// if the session has SlotoClassicRoom and the server list lacks it, the clone drops it.
        /// Working on a clone leaves the session's features unchanged until UpdateSessionState
        /// runs.
        /// </summary>
        private GameFeatures GetUpdatedFeatures(FeatureDto[] featureDtos)
        {
            if (featureDtos != null)
            {
                try
                {
                    var features = _gameSession.Features.Clone();
                    IList<GameFeature> supportedUpdateFeatures = new[] { GameFeature.SlotoClassicRoom };
                    var newFeatures = featureDtos.Select(f => (GameFeature)f.featureId).ToList();
                    var featuresToAdd = newFeatures.Where(f => supportedUpdateFeatures.Contains(f) && !features.Contains(f)).ToArray();
                    var featuresToRemove = features.Where(f => supportedUpdateFeatures.Contains(f) && !newFeatures.Contains(f)).ToArray();
                    foreach (var add in featuresToAdd)
                        features.Add(add);
                    foreach (var remove in featuresToRemove)
                        features.Remove(remove);
                    return features;
                }
                // fallback old user session features in case of exception
                catch{}
            }

            return _gameSession.Features;
        }

        /// <summary>
        /// Returns null when SlotoClassicRoom is off, or when the request fails outside the Classic
        /// room.
        /// </summary>
        private async Task<GetSlotoClassicInfoResponse> GetSlotoClassicInfo(GameFeatures features)
        {
            if (features.Contains(GameFeature.SlotoClassicRoom))
            {
                try
                {
                    // The flag tells the server whether the player is currently in the Classic
                    // room.
                    return await _lobbyApi.GetSlotoClassicInfo(Room == ArenaRoom.Classic);
                }
                catch (AppException appEx)
                {
                    Log.Warn(LogCategory.Application|LogCategory.Api,"Failed to get SlotoClassicInfo", appEx);
                    //if in lobby don't show ClassicRoom, else it will be displayed on Server Error
                    if (Room == ArenaRoom.Classic)
                        throw new ClassicRoomInfoException(string.Empty, appEx);
                }
            }

            return null;
        }

        private ClassicRoomSettings GetClassicRoomSettings(GetSlotoClassicInfoResponse slotoClassicInfo, GetUserInfoResponse userInfo,
            GamesRepository games, GameFeatures features)
        {
            if (slotoClassicInfo != null)
            {
                var classicRoomSettings = new ClassicRoomSettings(slotoClassicInfo);

                games.UpdateSlotoClassics(userInfo.level, classicRoomSettings);

                return classicRoomSettings;
            }

            // With no classic info, default settings are returned and the repository's classic
            // games are left untouched.
            return new ClassicRoomSettings();
        }

        private async void UpdateRemoteResourceManager(int prevUserLevel, int prevUserTier, IList<int> oldGameIds,
            GamesRepository games, GetUserInfoResponse userInfo, LoyaltyService loyaltyService)
        {
            // This selects games that are available, not embedded and not unlocked at the current
            // level and social status, and hands their ids to ProcessNewUnlockedBundles.
            var unlockedGames = games.All.Where(g => g.IsAvailable && !g.IsEmbedded &&
                                                     !g.IsUnlocked(userInfo.level, loyaltyService.SocialStatus))
                .ToList();
            var unlockedGameBundleIds = unlockedGames.Select(r => r.GameId).ToList();
            _remoteResourceManager.ProcessNewUnlockedBundles(unlockedGameBundleIds);

            // A new game is a non-embedded game whose id was absent before the update. For
            // example, if the old ids are {1,2} and the repository holds {1,2,3}, game 3 is new.
            // It is loaded if it is available and unlocked; otherwise it goes to gamesToDelete.
            var newGames = games.All.Where(g => !g.IsEmbedded && !oldGameIds.Contains(g.GameId)).ToList();
            if (newGames.Count > 0)
            {
                // The provider is refreshed according to its concrete type, either by passing it
                // the full game list or by reinitializing it.
                if (_remoteResourceProvider is RemoteResourceProvider)
                    ((RemoteResourceProvider)_remoteResourceProvider).SetGames(games.All);
                else if (_remoteResourceProvider is RemoteResourceProviderExperimental)
                    await (((RemoteResourceProviderExperimental)_remoteResourceProvider).Initialize());

                var availUnlockedGames = newGames.Where(g => g.IsAvailable &&
                                                             g.IsUnlocked(userInfo.level, loyaltyService.SocialStatus))
                    .Select(g => g.GameId).ToList();
                var gamesToDelete = newGames.Select(i => i.GameId).Except(availUnlockedGames).ToList();

                // One bundle is created for each new game, keyed by the game id.
                var updatedGames = newGames.Select(g => new RemoteResourceBundle<int, RemoteResource> { Id = g.GameId })
                    .ToArray();
                _remoteResourceManager.ProcessNewBundles(updatedGames, availUnlockedGames, gamesToDelete);
            }
        }

        private void SyncGalmeria(GetUserInfoResponse userInfo,
            LoyaltyService loyaltyService)
        {
            Log.Info(LogCategory.Application | LogCategory.ThirdParty | LogCategory.Init, 
                "Setup Galmeria Device Tags and Custom Fields");
            // Device tags use whether the login is through Facebook, the user's payer flags and
            // the loyalty social status.
            _galmeriaService.SyncDeviceTags(_gameSession.LoginMode == LoginMode.Facebook, 
                userInfo.is_payer, userInfo.is_one_week_since_last_payment, 
                loyaltyService.SocialStatus);
            _galmeriaService.SetupCustomFields(userInfo, loyaltyService, _gameSession.Session.UserId);
        }

        private async Task<UserMessage[]> GetInAppsTask()
        {
            Log.Info(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Loading InApps...");
            // A failure to load the messages is downgraded to an empty array, so Update Session,
            // which depends on UserMessage[], still runs.
            try
            {
                return await _lobbyApi.GetUserMessages();
            }
            catch (Exception exception)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Application | LogCategory.Api,"Failed to load InApps", exception);
                return new UserMessage[] { };
            }
        }

        public void UpdateSessionState(GetUserInfoResponse userInfo, GameFeatures features, GamesRepository gamesRepository,
            ClassicRoomSettings classicRoomSettings, UserMessage[] inApps, BonusModel bonusModel)
        {
            // The analytics dimensions below are read back from the session after this call, so
            // they reflect the fresh user info.
            _gameSession.UpdateState(userInfo, features, gamesRepository, bonusModel, inApps,
                classicRoomSettings);

            _analytics.LoginModeDimension = _gameSession.LoginMode;
            _analytics.LevelDimension = _gameSession.UserInfo.level;
            _analytics.IsPaying = _gameSession.UserInfo.is_payer;
        }

        async Task OnClassicRoomInfoException()
        {
            // The analytics event is logged before the popup is shown.
            _analytics.LogEvent(() => new SlotoClassicRoomDidntUnlockEvent());
            await ControllerExtensions.CreateAndShowPopup<Unit>(this, _overlayFactory, () =>
            {
                return _uiFactory.CreateAndInitialize<GenericErrorPopup>()
                    .WithText(
                        new PopupTextDescriptor(AppResources.Popups_title_OopsWithDots,
                            AppResources.Popups_line_SlotoClassicIsNotAvailable,
                            AppResources.Popups_btnName_Ok));
            });
        }

        async Task OnForceUpdateRequired()
        {
            // The popup is mandatory. The update page opens only when the popup result reports
            // completion.
            var result = await ControllerExtensions.CreateAndShowPopup<Unit>(this, _overlayFactory,
                () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsMandatory());

            if (result.IsCompleted)
                _applicationMarketplace.OpenUpdatePage();
        }

        protected override void OnStop()
        {
            _navigationStack.Unregister(this);
        }

        protected override void OnDispose()
        {
            // Disposes the ViewContext that OnInitialize created.
            ViewContext.Dispose();
        }

        public void Cancel()
        {
        }

    }
}
