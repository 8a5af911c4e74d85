/*
 * Runs the app's startup loading behind a splash screen and reports how it ended. OnStart calls
 * InitializeAsync, which declares a graph of named startup tasks: payment, user info, features,
 * loyalty, boosters, remote resources and session state. Tasks pass results to each other by
 * result type. The graph runs alongside the externally supplied ILoadJob. Several fetches catch
 * their own failures and return empty defaults so loading can go on, while other failures end the
 * graph and are turned into a LoadingResult by the exception strategies in OnStart. Job must be
 * assigned before the controller starts, and OnInitialize must create ViewContext before OnDispose
 * releases it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common;
using Core;
using Evtero;
using SF.Commercial.FacebookLogic;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Unix;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.TasksGraph;
using SYDENOR.Common.Xamarin.Helpers;
using BRITEVEX.Arena.Boosters;
using BRITEVEX.Arena.Boosters.Views;
using BRITEVEX.Arena.Login;
using BRITEVEX.Shared;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Boosters;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model;
using BRITEVEX.Shared.API.Model.Boosters;
using BRITEVEX.Shared.API.Model.CouponService;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Model.Lobby.Promotions;
using BRITEVEX.Shared.API.Model.Payments;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AppsFlyer;
using BRITEVEX.Shared.Analytics.EventStreaming.Events;
using BRITEVEX.Shared.Boosters;
using BRITEVEX.Shared.Boosters.Models;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Controllers;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Model.CouponService;
using BRITEVEX.Shared.Common.Views;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.Shared.Env;
using BRITEVEX.Shared.Exceptions;
using BRITEVEX.Shared.Factories;
using BRITEVEX.Shared.Json.Functions;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.PersonalOffers.Service;
using BRITEVEX.Shared.Payments;
using BRITEVEX.Shared.Payments.Service;
using BRITEVEX.Shared.Settings;
using RemoteResources;
using SYDENOR.Common.UI;
using SYDENOR.Common.Unity.Utils;
using BRITEVEX.Shared.TotalRewardsSocial.Service;
using BRITEVEX.Shared.Types;
using BRITEVEX.Shared.Types.Api;
using BRITEVEX.Shared.UI.Errors;
using BRITEVEX.Shared.UI.Popup;
using XLog;
using SYDENOR.Common.UI.ViewContext;
using BRITEVEX.Shared.UI.Gpp;
using DynamicConfig;
using Evtero.Ext;
using BRITEVEX.Shared.Loyalty;

namespace BRITEVEX.Arena.Load
{
    using Game = Evtero.Game;
    /// <summary>
    /// Controller whose single result is a LoadResult, produced once when loading finishes, fails
    /// or is cancelled.
    /// </summary>
    public class LoadController : ControllerWithResultBase<LoadResult>
    {
        /// <summary>
        /// Shared by every instance and handed to the task graph, so node progress and graph errors
        /// land in the same log.
        /// </summary>
        protected static Logger Log = LogManager.Default.GetLogger("LoadController");

        readonly Game                                                 _game;
        readonly LobbyApi                                             _lobbyApi;
        private readonly BonusApi                                     _bonusApi;
        readonly GamerSettings                                        _gamerSettings;
        readonly GameSession                                          _gameSession;
        private readonly UIFactory                                    _uiFactory;
        readonly IOverlayFactory                                      _overlayFactory;
        readonly ResourceManager                                      _resourceManager;
        readonly IRemoteResourceManager<int, RemoteResource>          _remoteResourceManager;
        readonly IRemoteResourceProvider<int, RemoteResource>         _remoteResourceProvider;
        readonly GamesRepository.Factory                              _gamesRepositoryFact;
        readonly ExecutionStrategies                                  _executionStrategies;
        readonly RenvatraAnalytics                                  _analytics;
        readonly IPaymentService                                      _paymentService;
        readonly ViewContext.Factory                                  _viewContextFactory;
        readonly LocalNotificationsScheduler                          _localNotificationsScheduler;
        readonly IAdx                                                 _adx;
        /// <summary>
        /// Lazy wrappers: the Adx services are only constructed when InitializeAdx reads their
        /// Value, after the SDK has initialized.
        /// </summary>
        readonly Lazy<AdxService.Session>                             _adxServiceLazy;
        readonly Lazy<AdxService.Root>                                _adxServiceRootLazy;
        readonly PersonalOffersService                                _personalOffersService;
        readonly TrsService                                           _trsService;
        readonly WelcomeScreenSettings                                _welcomeScreenSettings;
        /// <summary>
        /// Resolved only inside InitializeGalmeria, so the service is not created until that graph
        /// node runs.
        /// </summary>
        readonly Lazy<IGalmeriaService>                                _galmeriaServiceLazy;
        readonly LoyaltyService                                       _loyaltyService;
        readonly IChartboost                                          _chartboost;
        readonly IApplicationMarketplace                              _applicationMarketplace;
        readonly IPlatformEventStreaming                              _platformEventStreaming;
        readonly ExternalAppOpenService                               _externalAppOpenService;
        readonly BRITEVEX.Shared.CouponService.CouponService                _couponService;
        readonly IDynamicConfig                                       _dynamicConfig;
        readonly Navigator                                            _navigator;
        readonly MachinesCleaner                                      _machinesCleaner;
        readonly MachinesCleanerSettings                              _machinesCleanerSettings;
        readonly IAppsFlyer                                           _appsFlyer;
        private readonly BoostersService                              _boostersService;
        private readonly BoostersTutorialService                      _boostersTutorialService;
        private readonly BoostersApi                                  _boostersApi;

        /// <summary>
        /// Load work that runs in parallel with the task graph; it must be set before OnStart,
        /// because InitializeAsync calls Job.Load right away and calls Job.Discard if the graph
        /// fails.
        /// </summary>
        public ILoadJob Job;

        /// <summary>
        /// Stores each dependency for use by the graph nodes; nothing is checked for null here.
        /// </summary>
        public LoadController(Game game, 
                              LobbyApi lobbyApi, 
                              BonusApi bonusApi, 
                              GamerSettings gamerSettings,
                              GameSession gameSession, 
                              UIFactory uiFactory,
                              IOverlayFactory overlayFactory, 
                              ResourceManager resourceManager, 
                              IRemoteResourceManager<int, RemoteResource> remoteResourceManager,
                              IRemoteResourceProvider<int, RemoteResource> remoteResourceProvider,
                              GamesRepository.Factory gamesRepositoryFact, 
                              ExecutionStrategies executionStrategies,
                              RenvatraAnalytics analytics, 
                              IPaymentService paymentService, 
                              NetworkConnectionMonitor networkConnectionMonitor,
                              PaymentRecoverMonitor paymentRecoverMonitor, 
                              LocalNotificationsScheduler scheduler,
                              ViewContext.Factory viewContextFactory,
                              LocalNotificationsScheduler localNotificationsScheduler,
                              TrsService trsService,
                              WelcomeScreenSettings welcomeScreenSettings,
                              IAdx adx,
                              Lazy<AdxService.Session> adxServiceLazy, 
                              Lazy<AdxService.Root> adxServiceRootLazy,
                              PersonalOffersService personalOffersService,
                              Lazy<IGalmeriaService> galmeriaServiceLazy, 
                              LoyaltyService loyaltyService, 
                              IChartboost chartboost,
                              IApplicationMarketplace applicationMarketplace, 
                              IPlatformEventStreaming platformEventStreaming, 
                              ExternalAppOpenService externalAppOpenService,
                              BRITEVEX.Shared.CouponService.CouponService couponService,
                              IDynamicConfig dynamicConfig,
                              Navigator navigator,
                              MachinesCleaner machinesCleaner,
                              MachinesCleanerSettings machinesCleanerSettings,
                              IAppsFlyer appsFlyer,
                              BoostersApi boostersApi,
                              BoostersService boostersService,
                              BoostersTutorialService boostersTutorialService)
        {
            _game                        = game;
            _lobbyApi                    = lobbyApi;
            _bonusApi                    = bonusApi;
            _gamerSettings               = gamerSettings;
            _gameSession                 = gameSession;
            _uiFactory                   = uiFactory;
            _overlayFactory              = overlayFactory;
            _resourceManager             = resourceManager;
            _remoteResourceProvider      = remoteResourceProvider;
            _remoteResourceManager       = remoteResourceManager;
            _gamesRepositoryFact         = gamesRepositoryFact;
            _executionStrategies         = executionStrategies;
            _analytics                   = analytics;
            _paymentService              = paymentService;
            _viewContextFactory          = viewContextFactory;
            _localNotificationsScheduler = localNotificationsScheduler;
            _adx                         = adx;
            _adxServiceLazy              = adxServiceLazy;
            _adxServiceRootLazy          = adxServiceRootLazy;
            _personalOffersService       = personalOffersService;
            _trsService                  = trsService;
            _welcomeScreenSettings       = welcomeScreenSettings;
            _galmeriaServiceLazy          = galmeriaServiceLazy;
            _loyaltyService              = loyaltyService;
            _chartboost                  = chartboost;
            _applicationMarketplace      = applicationMarketplace;
            _platformEventStreaming      = platformEventStreaming;
            _couponService               = couponService;
            _dynamicConfig               = dynamicConfig;
            _navigator                   = navigator;
            _machinesCleaner             = machinesCleaner;
            _externalAppOpenService      = externalAppOpenService;
            _machinesCleanerSettings     = machinesCleanerSettings;
            _appsFlyer                   = appsFlyer;
            _boostersApi                 = boostersApi;
            _boostersService             = boostersService;
            _boostersTutorialService     = boostersTutorialService;
        }

        /// <summary>
        /// Applies the saved sound setting to the master voice before anything plays: SoundsEnabled
        /// true gives volume 1, false gives 0 (muted). The ViewContext built on this controller's
        /// Canvas is disposed in OnDispose.
        /// </summary>
        protected override void OnInitialize()
        {
            _game.Platform.AudioDevice.MasteringVoice.Volume = _gamerSettings.SoundsEnabled.Value ? 1f : 0f;
            ViewContext = _viewContextFactory(Canvas);
        }

        /// <summary>
        /// Shows the splash, runs InitializeAsync and maps its outcome. BadResponseException and
        /// NoResponseException become ConnectionError. ForceUpdateException first runs
        /// OnForceUpdateRequired and then gives ConnectionError. OperationCanceledException gives
        /// Disposed, and other recoverable exceptions give UnknownError. A clean run returns
        /// Success. The splash is hidden in OnStop.
        /// </summary>
        protected override async void OnStart()
        {
            _navigator.Splash.Show();
            var result = await Exec.AsyncBlock<LoadingResult>(async () =>
                                       {
                                           await InitializeAsync();
                                           return LoadingResult.Success;
                                       })
                                   .With(func => _executionStrategies.IgnoreException<BadResponseException, LoadingResult>(func, LoadingResult.ConnectionError))
                                   .With(func => _executionStrategies.IgnoreException<NoResponseException, LoadingResult>(func, LoadingResult.ConnectionError))
                                   .With(func => _executionStrategies.ExecuteOnException<ForceUpdateException, LoadingResult>(func, OnForceUpdateRequired, null, LoadingResult.ConnectionError))
                                   .With(func => _executionStrategies.ReturnOnException<OperationCanceledException, LoadingResult>(func, LoadingResult.Disposed))
                                   .With(func => _executionStrategies.ReturnOnRecoverableException<LoadingResult>(func, LoadingResult.UnknownError))
                                   .Build();

            // Reports the mapped result together with this controller, so the receiver can tell
            // which load finished.
            Complete(new LoadResult(this, result));
        }

        protected override void OnStop()
        {
            _navigator.Splash.Hide(ComponentRemoveMode.Dispose);
        }

        protected override void OnDispose()
        {
            ViewContext.Dispose();
        }

        /// <summary>
        /// Starts Job.Load first so it overlaps the graph, then builds and runs the graph. Each
        /// DependsOn names a result type rather than a node, so a node waits for whichever node
        /// produces that type. This is why "Init loyalty" can be declared before "Get Game
        /// Features", which supplies its GameFeatures. A graph failure is held until the job task
        /// has been awaited. After that the job is discarded and the first exception is rethrown
        /// with its original stack trace.
        /// </summary>
        async Task InitializeAsync()
        {
            var jobTask = Job.Load(StopToken);
            var builder = new TasksGraphBuilder();

            // Nodes without DependsOn have no inputs and can begin as soon as the graph runs.
            builder.Node("Init payment service")
                   .Result(() => _paymentService.Initialize());

            builder.Node("Load User Info")
                   .Result<GetUserInfoResponse>(async () =>
                   {
                       var userInfo = await _lobbyApi.GetUserInfo();

                       // A null response fails this node and therefore the whole load, since most
                       // later nodes need GetUserInfoResponse.
                       if (userInfo == null)
                           throw new AppException("GetUserInfo returned (null) response with errorCode = 0");

                       return userInfo;
                   });

            // GetPoromotionsTask catches its own errors, so this node yields an empty repository
            // instead of failing.
            builder.Node("Load All Active Poromotions")
                   .Result<PromotionsRepository>(() => GetPoromotionsTask());

            builder.Node("Load In Apps")
                   .Result<UserMessage[]>(() => GetInAppsTask());

            builder.Node("Send Limit Ad Tracking")
                   .Result(() => _platformEventStreaming.SendLimitAdTracking());

            builder.Node("Trigger Coupon After Install")
                   .Result(() => _couponService.TriggerCouponAfterInstall());

            // Publishes the initialized LoyaltyService itself as the result, which lets Trs,
            // Galmeria, the remote resource manager and the clean-up node depend on it by type.
            builder.Node("Init loyalty")
                   .DependsOn<GameFeatures>()
                   .Result<LoyaltyService>(async features =>
                   {
                       await _loyaltyService.Initialize(features);
                       return _loyaltyService;
                   });

            // GetFeaturesTask never throws; on failure it returns an empty array. GameFeatures is
            // then empty and every Contains check below is false, so classic rooms, boosters and
            // the special bonus are all treated as off.
            builder.Node("Get Game Features")
                   .With<FeatureDto[]>("Load Features", GetFeaturesTask)
                   .Result<GameFeatures>(features => new GameFeatures(features));

            // The loyalty result is not used in the lambda; depending on it makes Trs start only
            // after loyalty has initialized.
            builder.Node("Init Trs")
                   .DependsOn<LoyaltyService>()
                   .DependsOn<GameFeatures>()
                   .Result((loyalty, features) => _trsService.Initialize(features));

            // UpdateUserInfo returns void, so this node does not wait for the server update to
            // finish.
            builder.Node("Update User Info")
                   .DependsOn<GetUserInfoResponse>()
                   .Result(userInfo => UpdateUserInfo(userInfo));

            builder.Node("Init Adx")
                   .Result(() => InitializeAdx());

            builder.Node("Init AppsFlyer")
                   .Result(() => _appsFlyer.Initialize());

            builder.Node("Init Personal Offers")
                   .DependsOn<GameFeatures>()
                   .Result(features => InitializePersonalOffers(features));

            builder.Node("Init Galmeria")
                   .DependsOn<LoyaltyService>()
                   .DependsOn<GetUserInfoResponse>()
                   .Result((loyaltyService, userInfo) => InitializeGalmeria(loyaltyService, userInfo));

            // The hourly bonus info from the inner step comes first, followed by the features; the
            // SpecialBonus feature decides the flag passed to BonusModel.
            builder.Node("Get Bonus Model")
                   .With<SpecialBonusInfo>("Get Hourly Bonus", () => _bonusApi.GetHourlyBonus())
                   .DependsOn<GameFeatures>()
                   .Result<BonusModel>((bonusInfo, features) => new BonusModel(bonusInfo, features.Contains(GameFeature.SpecialBonus)));

            // The repository factory gets the game list, features, user info and the session's
            // login mode, in that order.
            builder.Node("Create game repository")
                   .With<GameInfoDto[]>("Load Games Info", () => _lobbyApi.GetGamesInfo())
                   .DependsOn<GameFeatures>()
                   .DependsOn<GetUserInfoResponse>()
                   .Result<GamesRepository>((games, features, userInfo) => _gamesRepositoryFact(games, features, userInfo, _gameSession.LoginMode));

            // When SlotoClassic is off, no request is made and a null response is produced;
            // GetClassicRoomSettings turns that null into default settings.
            builder.Node("Load Classic Room Info")
                   .DependsOn<GameFeatures>()
                   .Result<GetSlotoClassicInfoResponse>(features => features.Contains(GameFeature.SlotoClassic)
                                                                        ? _lobbyApi.GetSlotoClassicInfo(false)
                                                                        : Task.FromResult<GetSlotoClassicInfoResponse>(null));

            builder.Node("Get Classic Room Settings")
                   .DependsOn<GetSlotoClassicInfoResponse>()
                   .DependsOn<GamesRepository>()
                   .DependsOn<GameFeatures>()
                   .DependsOn<GetUserInfoResponse>()
                   .Result<ClassicRoomSettings>((classicRoomInfo, games, features, userInfo) => GetClassicRoomSettings(classicRoomInfo, games, features, userInfo));

            // Passes only the user's level and loyalty social status, which decide which games
            // count as unlocked.
            builder.Node("Run Remote Resource Manager")
                   .DependsOn<GetUserInfoResponse>()
                   .DependsOn<LoyaltyService>()
                   .DependsOn<GamesRepository>()
                   .Result((userInfo, loyalty, games) => RunRemoteResourceManager(userInfo.level, loyalty.SocialStatus, games));

            // Uses the first name from the server's user info and the session login mode when
            // scheduling the bonus notification.
            builder.Node("Schedule Bonus Notification")
                   .DependsOn<BonusModel>()
                   .DependsOn<GetUserInfoResponse>()
                   .Result((bonusModel, userInfo) => _localNotificationsScheduler.ScheduleBonusNotification(bonusModel, _gameSession.LoginMode, userInfo.first_name));

            // Waits for all seven inputs, then passes them to UpdateSession in the order of the
            // type list, which matches that method's parameter order.
            builder.Node("Set session data")
                   .Identity("UpdateSession")
                   .DependsOn<GetUserInfoResponse, GameFeatures, GamesRepository, BonusModel, UserMessage[], ClassicRoomSettings, PromotionsRepository>()
                   .Result(UpdateSession);

            // Only the games repository is used; the other dependencies just make the clean-up
            // start after all of those results are ready.
            builder.Node("Run machines clean-up")
                   .DependsOn<GetUserInfoResponse, GameFeatures, GamesRepository, BonusModel, UserMessage[], ClassicRoomSettings, LoyaltyService>()
                   .Result((userInfo, features, gamesRepository, bonusModel, inApps, classicRoomSettings, loyalty) => RunMachinesCleaner(gamesRepository));

            // GetBoostersTask never throws, so the service is always filled, with an empty
            // BoostersDto when the feature is off or the request failed. The service is then
            // published for "Get Boosters Possible Multipliers".
            builder.Node("Get Boosters")
                   .DependsOn<GameFeatures>()
                   .Result<BoostersService>(async features =>
                   {
                       var boostersApiResult = await GetBoostersTask(features);

                       _boostersService.SetBoosters(boostersApiResult, true);

                       return _boostersService;
                   });

            // Only asks for tutorial state when the Boosters feature is enabled.
            builder.Node("Get Boosters Tutorial State")
                   .DependsOn<GameFeatures>()
                   .Result(features => GetBoostersTutorialState(features));

            // Runs after "Get Boosters", because it needs BoostersService, which is only published
            // once SetBoosters has been called.
            builder.Node("Get Boosters Possible Multipliers")
                   .DependsOn<GameFeatures>()
                   .DependsOn<BoostersService>()
                   .Result(async (gf, service) => await service.GetPossibleBoosters(gf));

            // Tying the graph start to StopToken means stopping the controller cancels tasks that
            // have not started yet.
            var graph = builder.WithStartCancellation(StopToken).WithLogger(Log).Build();

            ExceptionDispatchInfo exceptionInfo = null;

            try
            {
                Log.Info(LogCategory.Application | LogCategory.Init, "Start Loading Graph Tasks.");

                await graph.RunAllTasks();

                Log.Info(LogCategory.Application | LogCategory.Init, "Loading Gpraph Tasks completed.");
            }
            catch (Exception exc)
            {
                // Captured instead of rethrown here so that jobTask is still awaited before the
                // failure leaves this method.
                exceptionInfo = ExceptionDispatchInfo.Capture(exc);

                var aggregateException = graph.GetAggregateException();

                // Every other node failure is logged here; the exception that will be rethrown is
                // skipped so it is not reported twice.
                foreach (var ex in aggregateException.InnerExceptions.Where(e => e != exc))
                {
                    Log.Error(LogCategory.Application | LogCategory.Init, "Graph exception occured", ex);
                }
            }

            await jobTask;

            // Only a graph failure discards the job; on success the job's loaded state is kept.
            if (exceptionInfo != null)
            {
                Job.Discard();
                exceptionInfo.Throw();
            }
        }

        /// <summary>
        /// Asks the server about every value of GameFeature. Any exception is logged as a warning
        /// and becomes an empty array, so a features outage never stops loading.
        /// </summary>
        async Task<FeatureDto[]> GetFeaturesTask()
        {
            try
            {
                Log.Debug(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Get list of features");

                var features = await _lobbyApi.GetFeatures(Enum.GetValues(typeof(GameFeature)).Cast<GameFeature>());
                return features;
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Feature | LogCategory.Application | LogCategory.Api, "Failed to get list of features", ex);
                return new FeatureDto[0];
            }
        }

        /// <summary>
        /// When classic room info exists, builds settings from it and updates the repository's
        /// classic games for the user's level. When it is null (feature off), default settings are
        /// returned and the repository is left unchanged.
        /// </summary>
        ClassicRoomSettings GetClassicRoomSettings(GetSlotoClassicInfoResponse slotoClassicInfo, GamesRepository gamesRepository, GameFeatures features, GetUserInfoResponse userInfo)
        {
            if (slotoClassicInfo != null)
            {
                var classicRoomSettings = new ClassicRoomSettings(slotoClassicInfo);
                gamesRepository.UpdateSlotoClassics(userInfo.level, classicRoomSettings);
                return classicRoomSettings;
            }

            return new ClassicRoomSettings();
        }

        /// <summary>
        /// The try covers both the request and the repository constructor; a failure in either is
        /// logged and gives a repository with no promotions.
        /// </summary>
        async Task<PromotionsRepository> GetPoromotionsTask()
        {
            try
            {
                Log.Debug(LogCategory.Application | LogCategory.Api, "Get promotions");

                var allActivePromotions = await _lobbyApi.GetAllActivePromotions();

                var promotions = new PromotionsRepository(allActivePromotions);

                return promotions;
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.Application | LogCategory.Api, "Failed to get promotions", ex);
            }

            return new PromotionsRepository(new PromotionInfo[0]);
        }

        /// <summary>
        /// Any failure gives an empty message array. The exception is not passed to the warning, so
        /// its details are not logged.
        /// </summary>
        async Task<UserMessage[]> GetInAppsTask()
        {
            try
            {
                Log.Debug(LogCategory.Application | LogCategory.Api, "Get InApps");

                var inApps = await _lobbyApi.GetUserMessages();
                return inApps;
            }
            catch (Exception)
            {
                Log.Warn(LogCategory.Application | LogCategory.Api, "Failed to get InApps");
                return new UserMessage[0];
            }
        }

        /// <summary>
        /// Requests every BoosterTypes value only when the Boosters feature is on. Feature off and
        /// any exception both give an empty BoostersDto.
        /// </summary>
        async Task<BoostersDto> GetBoostersTask(GameFeatures features)
        {
            try
            {
                return features.Contains(GameFeature.Boosters)
                           ? await _boostersApi.GetBoosters(Enum.GetValues(typeof(BoosterTypes)).Cast<BoosterTypes>())
                           : new BoostersDto();
            }
            catch
            {
                return new BoostersDto();
            }
        }

        /// <summary>
        /// Does nothing when Boosters is disabled; the state returned by GetState is not used here.
        /// </summary>
        async Task GetBoostersTutorialState(GameFeatures gameFeatures)
        {
            if (gameFeatures.Contains(GameFeature.Boosters))
            {
                await _boostersTutorialService.GetState();
            }
        }

        /// <summary>
        /// Sends the social network profile to the server. It skips the request when there is no
        /// profile or no user info, and only an AppException is caught and logged.
        /// </summary>
        async void UpdateUserInfo(GetUserInfoResponse userInfo)
        {
            var profile = _gameSession.SocialNetworkProfile;

            if (profile != null && userInfo != null)
            {
                try
                {
                    Log.Debug
                    (
                        LogCategory.Application | LogCategory.Api | LogCategory.Update,
                        string.Format("Update user info [FirstName: {0}, LastName: {1}]", profile.FirstName, profile.LastName)
                    );

                    // The liked flag is true when the profile's LikedPages contains the page id
                    // read from dynamic config key "social:facebook_page". Gender is sent as its
                    // integer value. ConfigureAwait(false) lets the continuation run off the
                    // original context.
                    await _lobbyApi.UpdateUserInfo(profile.FirstName,
                                                   profile.LastName,
                                                   profile.City,
                                                   profile.Country,
                                                   profile.GameFriendsCount,
                                                   profile.LikedPages.Contains(_dynamicConfig.Get<string>("social:facebook_page")),
                                                   profile.Email,
                                                   (int)profile.Gender).ConfigureAwait(false);
                }
                catch (AppException ae)
                {
                    Log.Warn(LogCategory.Application, string.Format("Failed to Update user info [FirstName: {0}, LastName: {1}]", profile.FirstName, profile.LastName), ae);
                }
            }
        }

        /// <summary>
        /// Initializes the Adx SDK, then stops early if the controller was stopped while waiting.
        /// Otherwise it forces both lazy Adx services to be created and reads the referral. An
        /// empty referral is only logged; a non-empty one is sent by UpdateAdxInfo without being
        /// awaited, so this node does not wait for that request.
        /// </summary>
        async Task InitializeAdx()
        {
            await _adx.Initialize();

            if (StopToken.IsCancellationRequested)
                return;

            var adxSession = _adxServiceLazy.Value;
            var adxRoot    = _adxServiceRootLazy.Value;

            var referral = await _adx.Referral;

            if (string.IsNullOrEmpty(referral))
            {
                Log.Info(LogCategory.ThirdParty | LogCategory.Init, "AdxReferral is null or empty.");
                return;
            }

            UpdateAdxInfo(referral);
        }

        /// <summary>
        /// Logs the analytics event before the request, so it is recorded even if every attempt
        /// fails. The request is wrapped in a retry strategy with progressive timeouts and a count
        /// of 3, then in IgnoreCancellation. It uses CancellationToken.None, so stopping the
        /// controller does not cancel it. A final failure is only logged.
        /// </summary>
        async void UpdateAdxInfo(string referral)
        {
            _analytics.LogEvent(() => new AdxCsRecvdEvent(referral));

            Log.Debug(LogCategory.ThirdParty | LogCategory.Update, "Update Adx info");

            try
            {
                await Exec.AsyncBlock(() => _lobbyApi.UpdateAdxInfo(referral))
                          .With(func => _executionStrategies.RetryWithProgressiveTimeoutOn<Exception>(func, 3, CancellationToken.None))
                          .With(_executionStrategies.IgnoreCancellation)
                          .Build().ConfigureAwait(false);
            }
            catch (Exception ex)
            {
                Log.Warn(LogCategory.ThirdParty | LogCategory.Update, "Failed to update Adx info", ex);
            }
        }

        /// <summary>
        /// Initializes the push service and, when the device is registered for push and both tokens
        /// are non-empty, sends the tokens to the server; an AppException there is only logged.
        /// Device tags are then synced with whether login is Facebook, payer status, the
        /// one-week-since-payment flag and the loyalty social status. Last, custom fields are set
        /// using the session's user id.
        /// </summary>
        async Task InitializeGalmeria(LoyaltyService loyaltyService, GetUserInfoResponse userInfo)
        {
            var galmeriaService = _galmeriaServiceLazy.Value;

            await galmeriaService.Initialize();

            string mobileToken = galmeriaService.SupplierToken;
            string deviceToken = galmeriaService.DeviceToken;

            if (galmeriaService.RegisteredForPush && !string.IsNullOrEmpty(mobileToken) && !string.IsNullOrEmpty(deviceToken))
            {
                try
                {
                    await _lobbyApi.UpdateMobileUserInfo(mobileToken, deviceToken);
                }
                catch (AppException ae)
                {
                    Log.Warn(LogCategory.ThirdParty | LogCategory.Api | LogCategory.Init, "Failed to update mobile user info", ae);
                }
            }

            galmeriaService.SyncDeviceTags((_gameSession.LoginMode == LoginMode.Facebook), userInfo.is_payer, userInfo.is_one_week_since_last_payment, loyaltyService.SocialStatus);

            galmeriaService.SetupCustomFields(userInfo, loyaltyService, _gameSession.Session.UserId);
        }

        void InitializePersonalOffers(GameFeatures features)
        {
            _personalOffersService.Initialize(features);
        }

        /// <summary>
        /// Prepares the remote resource provider according to its concrete type, then splits the
        /// non-embedded games into available and locked ids. For example, with game 1 available and
        /// unlocked, game 2 locked, and game 3 locked with unlock level userLevel + 1 and no app
        /// update required: availableIds is [1], lockedGameIds starts as [2, 3], game 3 is picked
        /// as the next-level game and removed, and Run receives bundles for 1, 2 and 3, [1], [2],
        /// true and 3. With no such game, Run receives false and 0.
        /// </summary>
        async Task RunRemoteResourceManager(int userLevel, LoyaltyStatus loyaltyStatus, GamesRepository gamesRepository)
        {
            if (_remoteResourceProvider is RemoteResourceProvider)
            {
                ((RemoteResourceProvider) _remoteResourceProvider).SetGames(gamesRepository.All);
            }
            else if(_remoteResourceProvider is RemoteResourceProviderExperimental)
            {
                await ((RemoteResourceProviderExperimental) _remoteResourceProvider).Initialize();
            }

            var games       = gamesRepository.All.Where(g => !g.IsEmbedded).ToList();
            var availableIds = games.Where(g => g.IsAvailable && g.IsUnlocked(userLevel, loyaltyStatus)).Select(r => r.GameId).ToList();
            var lockedGameIds = games.Select(i => i.GameId).Except(availableIds).ToList();
            
            var availableResources = games.Select(g => new RemoteResourceBundle<Int32, RemoteResource> {Id = g.GameId}).ToArray();

            // Only a candidate that is in lockedGameIds and needs no app update is picked, so
            // embedded or already-available games at the next level are ignored.
            var nextLevelGames = gamesRepository.FindByUnlockLevel(userLevel + 1);
            var nextLevelGame  = nextLevelGames.FirstOrDefault(g => lockedGameIds.Contains(g.GameId)
                                                                    && !g.AppUpdateRequired);

            if (nextLevelGame != null)
            {
                lockedGameIds.Remove(nextLevelGame.GameId);
            }

            _remoteResourceManager.Run(availableResources, availableIds, lockedGameIds, nextLevelGame != null, nextLevelGame != null ? nextLevelGame.GameId : 0);
        }

        /// <summary>
        /// Shows a mandatory update popup and opens the marketplace update page only when the popup
        /// finished as completed. Loading still ends with ConnectionError through the strategy in
        /// OnStart.
        /// </summary>
        async Task OnForceUpdateRequired()
        {
            var result = await this.CreateAndShowPopup(
                                        _overlayFactory,
                                        () => _uiFactory.CreateAndInitialize<RenvatraUpdateAvailablePopup>().AsMandatory());

            if (result.IsCompleted)
                _applicationMarketplace.OpenUpdatePage();
        }

        /// <summary>
        /// Stores all loaded results in the game session in one call. Afterwards it reads the
        /// analytics dimensions back from the session, so they reflect the state just stored.
        /// </summary>
        void UpdateSession(GetUserInfoResponse userInfo, GameFeatures features, GamesRepository gamesRepository,
                           BonusModel bonusModel, UserMessage[] inApps, ClassicRoomSettings classicRoomSettings, PromotionsRepository promotions)
        {
            _gameSession.SetState(userInfo, features, gamesRepository, bonusModel, inApps, classicRoomSettings, promotions);

            _analytics.LoginModeDimension = _gameSession.LoginMode;
            _analytics.LevelDimension     = _gameSession.UserInfo.level;
            _analytics.IsPaying           = _gameSession.UserInfo.is_payer;
        }

        /// <summary>
        /// Runs only when the MachinesCleaner feature is enabled for the session. Any exception,
        /// including one from the cleaner, is logged and does not fail the graph.
        /// </summary>
        private void RunMachinesCleaner(GamesRepository gamesRepository)
        {
            try
            {
                if (_gameSession.IsFeatureEnabled(GameFeature.MachinesCleaner))
                {
                    // If the settings toggle is disabled, the cleaner always runs. If it is
                    // enabled, the cleaner runs only when the gamer has automatic game deletion
                    // turned on.
                    if ((_gamerSettings.DeleteGamesAutomaticallyEnabled && _machinesCleanerSettings.IsSettingsEnabled) || !_machinesCleanerSettings.IsSettingsEnabled)
                    {
                        _machinesCleaner.RunCleaner(gamesRepository.All);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Warn("Failed to clean-up the machines.", ex);
            }
        }
    }
}
