/*
 * Runs one slot-machine session as a chain of child controllers under _controllerBase: the slot
 * preloader, then the top panel and slot controller, then optionally a bonus preloader and bonus
 * game, and back to the slot. Each Redirect overload pattern-matches a finished controller's
 * result and either returns to the arena or calls a Process overload. That Process builds the next
 * controller and hands its result task back to a Redirect through WaitForResult. Event-bus
 * handlers subscribed in the constructor forward Start, Load, Unload, Stop and Restart to the top
 * panel and slot controller, so they rely on Process having set both. RegisterTypes fills the
 * Autofac builder, and Complete ends the session by setting GameResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Core.Controllers.Infra.Events;
using Core.Utils;
using DynamicConfig;
using EventBus;
using EventBus.Extensions;
using JetBrains.Annotations;
using Evtero.Components;
using Evtero.Ext;
using Evtero.Scene.V3;
using MonsterCoreEmbedded.Econet.Shared;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.GameState;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Screen;
using SYDENOR.Common.View;
using SYDENOR.Common.View.Snapshot;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Contracts.Arena;
using BRITEVEX.Contracts.Balance;
using BRITEVEX.Contracts.Segments;
using BRITEVEX.Contracts.Slots;
using BRITEVEX.EventBusExtensions.Commands;
using BRITEVEX.EventBusExtensions.Commands.Parameters;
using BRITEVEX.EventBusExtensions.Events;
using BRITEVEX.GameNRE.Model;
using BRITEVEX.Games.API;
using BRITEVEX.Games.API.Api;
using BRITEVEX.Games.API.Model;
using BRITEVEX.Jackpot.API.Parameters;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.Controllers;
using BRITEVEX.Machines.Controllers.Events;
using BRITEVEX.Machines.Controllers.Popups;
using BRITEVEX.Machines.Controllers.Popups.MegaWin;
using BRITEVEX.Machines.Controllers.PreloaderBuilder;
using BRITEVEX.Machines.Controllers.PreloaderResults;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.Jackpot;
using BRITEVEX.Machines.Networking.API;
using BRITEVEX.Machines.Networking.Model;
using BRITEVEX.Machines.Resources;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.HigherMaxBet;
using BRITEVEX.Machines.Slots.Components.PopupsComponents.LobbyPopups;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Contracts;
using BRITEVEX.Machines.Slots.Games.Common.ExtendedStateMachine.Core;
using BRITEVEX.Machines.Slots.Games.Common.ProtocolVersionProvider;
using BRITEVEX.Machines.Slots.Games.Common.ShowPopupComponent;
using BRITEVEX.Machines.UI;
using BRITEVEX.Orchestrator.Registration;
using XLog;
using View = SYDENOR.Common.View.View;

namespace BRITEVEX.Machines
{
    /// <summary>
    /// Implements IMachineGameController; the session's controller tree hangs off _controllerBase,
    /// and the state below is filled in step by step as results move through the Redirect/Process
    /// chain.
    /// </summary>
    public class InitMachineGameController : IMachineGameController
    {
        /// <summary>
        /// Created by OnInitialization and set back to null by OnSlotReady, once its controller has
        /// been removed from the tree.
        /// </summary>
        public ISlotPreloaderController _slotPreloaderController = null;

        /// <summary>
        /// Never assigned in this class; its current value is read by every BackToArena call and by
        /// ShowBackButton.
        /// </summary>
        public ArenaRoom Room;

        /// <summary>
        /// Stored by OnInitialization and passed both to the slot preloader factory and to the slot
        /// controller built in InitSlotController.
        /// </summary>
        public long ContestId;

        [NotNull] private readonly ControllerBase _controllerBase;
        [NotNull] private readonly GameModel _gameInfo;
        [NotNull] private readonly ISlotData _slotData;
        [NotNull] private readonly ContainerBuilder _builder;
        [NotNull] private readonly MachinesContentProvider _slotContentProvider;
        [NotNull] private readonly IFeatureProvider _featureProvider;
        [NotNull] private readonly IBalanceProvider _balanceProvider;
        [NotNull] private readonly ISlotFactory _slotFactory;
        [NotNull] private readonly IDynamicConfig _dynamicConfig;
        [NotNull] private readonly ContentSystem.IContentProvider _contentProvider;
        [NotNull] private readonly BonusPreloaderStrategyFactory _bonusPreloaderStrategy;
        [NotNull] private readonly ICommandFactory _commandFactory;
        [NotNull] private readonly MachineGamerSettings _machineGamerSettings;
        [NotNull] private readonly IComponentContext _componentContext;
        [NotNull] private readonly ControllerFactory _controllerContext;
        [NotNull] private readonly IOverlayFactory _overlayFactory;
        [NotNull] private readonly InvisibleOverlayFactory _invisibleOverlayFactory;
        [NotNull] private readonly IEventBusService _eventBus;
        [NotNull] private readonly ModulesOrchestrator _orchestrator;
        [NotNull] private readonly ContainerNode _rootView;
        [NotNull] private readonly ContainerNode _gameView;
        [NotNull] private readonly ContainerNode _topPanelView;
        [NotNull] private readonly ContainerNode _canvas;
        [NotNull] private readonly IFactory _machineGameControllerFactory;
        [NotNull] private readonly JackpotStartGameParams _jackpot;
        [NotNull] private readonly TouchHook _machineTouchHook;
        [NotNull] private readonly GenericCommandProxy _commandProxy;

        /// <summary>
        /// Holds the one-shot OnSlotResult subscription made by OnJackpotStart; it is disposed by
        /// the first result or by OnDispose.
        /// </summary>
        [CanBeNull] private IDisposable _slotResultToken;
        /// <summary>
        /// Overlay shown by the first BackToArena; later calls reuse it instead of showing another.
        /// </summary>
        [CanBeNull] private IDisposable _overlay;

        /// <summary>
        /// Backs GameResult; Complete uses TrySetResult, so only the first result ever reaches
        /// awaiting callers.
        /// </summary>
        private readonly TaskCompletionSource<ResultBase> _gameResult = new TaskCompletionSource<ResultBase>();
        /// <summary>
        /// Disposables returned by the constructor's event-bus subscriptions, released together in
        /// OnDispose.
        /// </summary>
        private readonly List<IDisposable> _subscriptions = new List<IDisposable>();

        /// <summary>
        /// Null until the slot preloader completes and Process builds it; the lifecycle handlers
        /// and every bonus step dereference it.
        /// </summary>
        [CanBeNull] private SlotController _slotController;
        /// <summary>
        /// Type of the first result given to Complete; a non-null value marks the session as
        /// completed and turns later completions into warnings.
        /// </summary>
        [CanBeNull] private Type _completeResultType;
        /// <summary>
        /// Assigned by InitTopPanelAllPromotionsController; read by
        /// HideTopPanelPromotionsInJackpotGame and SetOrientationMode.
        /// </summary>
        [CanBeNull] private ITopPanelAllPromotionsController _topPanelPromotionController;

        /// <summary>
        /// Stores dependencies and subscribes at once, so bus events can arrive before
        /// OnInitialization or Process have run.
        /// </summary>
        public InitMachineGameController(
            ControllerBase controllerBase,
            GameModel gameInfo,
            ISlotData slotData,
            ContainerBuilder builder,
            MachinesContentProvider slotContentProvider,
            IFeatureProvider featureProvider,
            IBalanceProvider balanceProvider,
            ISlotFactory slotFactory,
            IDynamicConfig dynamicConfig,
            ContentSystem.IContentProvider contentProvider,
            BonusPreloaderStrategyFactory bonusPreloaderStrategy,
            ICommandFactory commandFactory,
            MachineGamerSettings machineGamerSettings,
            IComponentContext componentContext,
            ControllerFactory controllerContext,
            IOverlayFactory overlayFactory,
            InvisibleOverlayFactory invisibleOverlayFactory,
            TouchHook machineTouchHook,
            // machines view hierarchy
            ContainerNode topPanelView,
            // controller factories
            IFactory machineGameControllerFactory,
            // global scene nodes
            ContainerNode canvas,
            // parameters
            JackpotStartGameParams jackpot,
            ContainerNode gameView,
            ContainerNode rootView,
            IEventBusService subscriber,
            ModulesOrchestrator orchestrator,
            GenericCommandProxy proxy,
            ConfigLoader streamJson = null)
        {
            _controllerBase = controllerBase;
            _gameInfo = gameInfo;
            _slotData = slotData;
            _builder = builder;
            _slotContentProvider = slotContentProvider;
            _featureProvider = featureProvider;
            _balanceProvider = balanceProvider;
            _slotFactory = slotFactory;
            _dynamicConfig = dynamicConfig;
            _contentProvider = contentProvider;
            _bonusPreloaderStrategy = bonusPreloaderStrategy;
            _commandFactory = commandFactory;
            _machineGamerSettings = machineGamerSettings;
            _componentContext = componentContext;
            _controllerContext = controllerContext;
            _overlayFactory = overlayFactory;
            _invisibleOverlayFactory = invisibleOverlayFactory;
            _machineTouchHook = machineTouchHook;
            _topPanelView = topPanelView;
            _machineGameControllerFactory = machineGameControllerFactory;
            _canvas = canvas;
            _jackpot = jackpot;
            _gameView = gameView;
            _rootView = rootView;
            _eventBus = subscriber;
            _orchestrator = orchestrator;
            _commandProxy = proxy;

            // Each SubscribeSimple result is kept so OnDispose can drop every handler in one pass.
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "Start", OnSlotStart));
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "Load", OnSlotLoad));
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "Unload", OnSlotUnload));
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "Stop", OnSlotStop));
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "Restart", OnSlotRestart));
            // The lambda reads Room when the event fires, not at construction, so a Room set later
            // is the one used.
            _subscriptions.Add(
                _eventBus.SubscribeSimple("SM.Machines:MachinesActivity", "BackToLobby",
                    () => BackToArena(ArenaDestination.None, Room)));
            // A jackpot start only arms a one-shot listener; the slot result that follows is then
            // routed like a normal slot result.
            _subscriptions.Add(_eventBus.SubscribeSimple("SM.Jackpots", "RunJackpotMinigame",
                OnJackpotStart));
        }

        /// <summary>
        /// Completes when Complete first runs, carrying a BackToArenaResult.
        /// </summary>
        public Task<ResultBase> GameResult => _gameResult.Task;

        /// <summary>
        /// Set by Process once the slot preloader completes; null before that.
        /// </summary>
        public IFaceliftMachinesTopPanel MachineTopPanel { get; private set; }

        public ISlotPreloaderController SlotPreloaderController => _slotPreloaderController;

        /// <summary>
        /// Must run before the preloader's result is handled, because OnSlotReady later removes
        /// this preloader's controller base.
        /// </summary>
        public void OnInitialization(long contestId)
        {
            ContestId = contestId;
            _slotPreloaderController = _machineGameControllerFactory.InitSlotPreloaderController(
                _gameInfo.GameId,
                ContestId,
                _gameInfo.ResourceId);
        }

        /// <summary>
        /// Overwrites _slotResultToken with a fresh subscription on each jackpot start.
        /// </summary>
        private void OnJackpotStart()
        {
            _slotResultToken = _eventBus.Subscribe<SlotController.ResultBase>("SM.Machines:MachinesActivity",
                "OnSlotResult",
                OnSlotResult);
        }

        /// <summary>
        /// Disposes the subscription before redirecting, so only one slot result is handled per
        /// jackpot start; the Task from Redirect is not awaited.
        /// </summary>
        private void OnSlotResult(SlotController.ResultBase result)
        {
            _slotResultToken.DisposeIfNotNull();
            Redirect(result);
        }

        /// <summary>
        /// Order: the jackpot listener first, then the snapshot interactor, then all constructor
        /// subscriptions.
        /// </summary>
        public void OnDispose()
        {
            _slotResultToken.DisposeIfNotNull();
            // SnapshotInteractor is resolved from the orchestrator's machines context on each
            // access, so this disposes whatever instance that context returns.
            SnapshotInteractor.Dispose();

            _subscriptions.DisposeAll();
        }

        /// <summary>
        /// Only adds registrations to _builder, so it has to run before the container is built from
        /// it. The given types are an extra source scanned by RegisterViews.
        /// </summary>
        public void RegisterTypes(IEnumerable<TypeInfo> allMachinesSharedSfTypes)
        {
            RegisterContentProviders(_builder);
            RegisterServices(_builder);
            RegisterViews(_builder, _slotData.ComponentsInfoType, allMachinesSharedSfTypes);

            _builder.RegisterType<BetCalculator>()
                .AsSelf()
                .As<IBetCalculator>()
                .InstancePerLifetimeScope();

            _builder.RegisterType<MachinesEventAggregator>()
                .InstancePerLifetimeScope();

            _builder.RegisterInstance(_gameInfo).AsSelf();
            // IGameApi always resolves the Default-keyed API here, whatever _slotData.ApiType is;
            // bet managers are keyed separately below.
            _builder.Register(ctx => ctx.ResolveKeyed<IGameApi>(ApiType.Default))
                .As<IGameApi>()
                .InstancePerLifetimeScope();

            // One FeatureManagersProvider per lifetime scope serves all three interfaces, so
            // updates through one are seen through the others.
            _builder.RegisterType<FeatureManagersProvider>()
                .As<IFeatureManagersUpdater>()
                .As<IFeatureAvailabilityByIdProvider>()
                .As<IManageableFeatureProvider>()
                .InstancePerLifetimeScope();

            // Both helpers read _slotData, _featureProvider and _gameInfo to decide what to
            // register.
            RegisterProtocolVersionProvider(_builder);
            RegisterBetManagerAndDependencies(_builder);
        }

        /// <summary>
        /// Handles the slot preloader's result: Cancel and Stop both return to the arena, Complete
        /// starts the slot, and any other result type throws NotSupportedException.
        /// </summary>
        public Task Redirect(IPreloaderResult result)
        {
            switch (result)
            {
                case PreloaderController<SlotPreloaderResult>.CancelResult _:
                case PreloaderController<SlotPreloaderResult>.StopResult _:
                    BackToArena(ArenaDestination.None, Room);
                    return TaskUtils.CompletedTask;
                case PreloaderController<SlotPreloaderResult>.CompleteResult complete:
                    return Process(complete);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// ExternallyOwned registrations are not disposed by Autofac when their lifetime scope
        /// ends, so the controllers built from them must be released by their own owners.
        /// </summary>
        protected virtual void RegisterServices(ContainerBuilder builder)
        {
            builder.RegisterType<SnapshotInteractor>()
                .AsImplementedInterfaces()
                .AsSelf()
                .InstancePerLifetimeScope();

            // Controllers the Process overloads build through _controllerContext, one new instance
            // per resolve.
            builder.RegisterType<PreloaderController<SlotPreloaderResult>>().ExternallyOwned();
            builder.RegisterType<PreloaderController<BonusPreloaderResultBase>>().ExternallyOwned();
            builder.RegisterType<SlotController>().ExternallyOwned();
            builder.RegisterType<BonusGameController>().ExternallyOwned();
            builder.RegisterType<MegaWinController>().ExternallyOwned();
            builder.RegisterType<PreloaderFactory>()
                .As<IPreloaderFactory>()
                .InstancePerLifetimeScope();

            builder.RegisterType<MachineScreenController>()
                .InstancePerLifetimeScope();

            // Registered without a lifetime, so each resolve gets a new instance.
            builder.RegisterType<MachinesExecutionStrategies>();
            builder.RegisterType<BalanceCheckClassicController>().ExternallyOwned();
            builder.RegisterType<BalanceCheckSeahawkController>().ExternallyOwned();
            builder.RegisterType<BalanceCheckOnlyPiggyController>().ExternallyOwned();
            builder.RegisterType<BalanceCheckBestValueController>().ExternallyOwned();

            builder.RegisterType<MiniGames.Infra.MiniGameInitializer>()
                .InstancePerLifetimeScope();

            builder.RegisterType<ShowSimpleErrorPopupCommand>();
            builder.RegisterType<LevelUpModelBuilder>();
        }

        /// <summary>
        /// Awaits the promotions controller built over the top panel's PromotionView, then attaches
        /// it as a child of the top panel's controller base, so starting or stopping the panel
        /// reaches it as well.
        /// </summary>
        protected virtual async Task InitTopPanelAllPromotionsController(IFaceliftMachinesTopPanel topPanelController)
        {
            _topPanelPromotionController =
                await _machineGameControllerFactory.InitTopPanelAllPromotionsController(
                    topPanelController.PromotionView,
                    Location.Slot);

            topPanelController.GetControllerBase.AddController(_topPanelPromotionController.GetControllerBase);
        }

        /// <summary>
        /// Shows the overlay only if none is held yet, then completes the session. The defaults
        /// give a plain return with no room and zero free spins.
        /// </summary>
        protected void BackToArena(ArenaDestination destination = ArenaDestination.None, ArenaRoom room = default(ArenaRoom), int freeSpinsCount = 0)
        {
            _overlay = _overlay ?? _overlayFactory.Show(_controllerBase.ViewContext);
            Complete(new BackToArenaResult(_controllerBase, destination, room, freeSpinsCount));
        }

        /// <summary>
        /// The content provider instance is ExternallyOwned, so disposing the scope leaves it
        /// alone; the three factories are one per scope.
        /// </summary>
        private void RegisterContentProviders(ContainerBuilder builder)
        {
            builder.RegisterInstance(_slotContentProvider).ExternallyOwned();
            builder.RegisterType<MachinesResourceFactory>().InstancePerLifetimeScope();
            builder.RegisterType<MachinesSceneFactory>().InstancePerLifetimeScope();
            builder.RegisterType<MachinesUIFactory>().InstancePerLifetimeScope();
        }

        /// <summary>
        /// Merges types from three sources: the assembly that defines
        /// MachinesSceneResourceAttribute, the shared types passed in, and the assembly of
        /// componentsInfoType. Union drops duplicates, so if componentsInfoType sits in the
        /// attribute's assembly, its types are registered once. Only types marked with the
        /// attribute are registered, each ExternallyOwned.
        /// </summary>
        private void RegisterViews(ContainerBuilder builder, Type componentsInfoType,
            IEnumerable<TypeInfo> allMachinesSharedSfTypes)
        {
            var machinesInfoTypes = typeof(MachinesSceneResourceAttribute).GetTypeInfo().Assembly.DefinedTypes;
            var machinesInfoContainer = componentsInfoType.GetTypeInfo().Assembly.DefinedTypes;

            var viewTypes = machinesInfoTypes
                .Union(allMachinesSharedSfTypes)
                .Union(machinesInfoContainer)
                .Where(t => t.IsDefined(typeof(MachinesSceneResourceAttribute)))
                .Select(t => t.AsType())
                .ToArray();

            builder.RegisterTypes(viewTypes).ExternallyOwned();
        }

        /// <summary>
        /// Registers a protocol version provider only for the Default API type; for any other type
        /// nothing is registered here.
        /// </summary>
        private void RegisterProtocolVersionProvider(ContainerBuilder builder)
        {
            if (_slotData.ApiType != ApiType.Default)
            {
                return;
            }

            // Built right away with this game's protocol version map and registered as one
            // instance under both the target and the source interface.
            var protocolVersionProvider = new ProtocolVersionProvider(_featureProvider);

            protocolVersionProvider.SetProtocolVersion(_slotFactory
                .GetSlotData(_gameInfo.GameId)
                .ProtocolVersionMap);

            builder.RegisterInstance(protocolVersionProvider)
                .As<IProtocolVersionTarget>()
                .As<IProtocolVersionSource>()
                .SingleInstance();
        }

        /// <summary>
        /// Chooses between the updatable bet manager with a real response tracker and the keyed bet
        /// manager with a fake tracker, then picks the higher-max-bet trigger the same way.
        /// </summary>
        private void RegisterBetManagerAndDependencies(ContainerBuilder builder)
        {
            // Worked case: with Bet_management on, ApiType.EventStreaming and a config array that
            // holds this GameId, the Contains check is true and the keyed fallback branch is used.
            var exludedGames = _dynamicConfig.GetArrayOf<int>("bet_management:excluded_games");
            var isUpdatableBetManagerAllowed =
                _featureProvider.IsFeatureEnabled(GameFeature.Bet_management) &&
                (_slotData.ApiType == ApiType.Default || _slotData.ApiType == ApiType.EventStreaming) &&
                !exludedGames.Contains(_gameInfo.GameId);

            // HmbSettings is registered in both branches, one per scope.
            builder.RegisterType<HmbSettings>().InstancePerLifetimeScope();

            if (isUpdatableBetManagerAllowed)
            {
                // The same NreUpdatebleBetManager instance in a scope serves both BetManager and
                // IBetManager.
                builder.RegisterType<NreUpdatebleBetManager>().As<BetManager>().As<IBetManager>()
                    .InstancePerLifetimeScope();
                builder.RegisterType<ResponseTracker>()
                    .AsSelf()
                    .As<IResponseTracker>()
                    .As<IResponseTrackerEvent>()
                    .InstancePerLifetimeScope().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            }
            else
            {
                // Fallback resolves the BetManager keyed by the slot's API type.
                builder.Register(ctx => ctx.ResolveKeyed<BetManager>(_slotData.ApiType))
                    .As<BetManager>()
                    .As<IBetManager>()
                    .InstancePerLifetimeScope();

                // The fake tracker exposes the same three services, so consumers resolve the same
                // way in either branch.
                builder.RegisterType<FakeResponseTracker>()
                    .AsSelf()
                    .As<IResponseTracker>()
                    .As<IResponseTrackerEvent>()
                    .InstancePerLifetimeScope().PropertiesAutowired(PropertyWiringOptions.AllowCircularDependencies);
            }

            // The real higher-max-bet trigger needs both conditions. Example: Higher_max_bet on
            // but the game excluded from bet management gives the fake trigger.
            var hmbFeatureEnabled = _featureProvider.IsFeatureEnabled(GameFeature.Higher_max_bet);
            if (isUpdatableBetManagerAllowed && hmbFeatureEnabled)
            {
                builder.RegisterType<HmbFeatureEventTrigger>()
                    .AsSelf()
                    .As<IEventTriggerSource<IReadOnlyCollection<NreGameFeature>>>()
                    .As<IEventTrigger<HmbFeature>>()
                    .InstancePerLifetimeScope();
            }
            else
            {
                builder.RegisterType<FakeHmbFeatureEventTrigger>()
                    .AsSelf()
                    .As<IEventTriggerSource<IReadOnlyCollection<NreGameFeature>>>()
                    .As<IEventTrigger<HmbFeature>>()
                    .InstancePerLifetimeScope();
            }
        }

        /// <summary>
        /// Sets the view context before promotions are built. If a stop is requested while
        /// awaiting, the method returns and leaves the touch hook, back button and back action
        /// unset.
        /// </summary>
        private async Task PrepareTopPanelController(IFaceliftMachinesTopPanel topPanelController)
        {
            topPanelController.GetControllerBase.SetViewContext(_controllerBase.ViewContext);

            await InitTopPanelAllPromotionsController(topPanelController);
            if (_controllerBase.StopToken.IsCancellationRequested)
            {
                return;
            }

            topPanelController.SetTouchHook(_machineTouchHook);

            topPanelController.ShowBackButton(Room, _gameInfo.IsAdventureRoom);
            // In an adventure room, Back opens the adventure map; otherwise it uses the default
            // arena event.
            var backEvent = _gameInfo.IsAdventureRoom
                ? new OpenArenaEvent(ArenaDestination.AdventureMap)
                : OpenArenaEvent.Default;
            // The back action sends a ManualExitEvent downward through this controller's tree
            // instead of completing the session directly.
            topPanelController.BackAction += () =>
                _controllerBase.DispatchDivingEvent(ManualExitEvent.FromEvent(backEvent));
        }

        /// <summary>
        /// Returns the panel even when a stop was requested, in which case it is returned
        /// unprepared.
        /// </summary>
        private async Task<IFaceliftMachinesTopPanel> InitTopPanelController()
        {
            var topPanelController =
                await _machineGameControllerFactory.InitTopPanelController(_topPanelView, Location.Slot);

            if (!_controllerBase.StopToken.IsCancellationRequested)
            {
                await PrepareTopPanelController(topPanelController);
            }

            return topPanelController;
        }

        /// <summary>
        /// Builds the slot controller on the game canvas. Its parameters are the preloader result,
        /// with the top panel's free-spin indicator as the primary indicator and this session's
        /// jackpot parameters.
        /// </summary>
        private Task<SlotController> InitSlotController(SlotPreloaderResult preloaderResult, IFreeSpinIndicator topFreeSpinIndicator)
        {
            return _controllerContext.CreateEx<SlotController>(
                    new SlotController.Parameters(_gameInfo.GameId))
                .WithContext(_controllerBase.ViewContext)
                .WithCanvas(_gameView)
                .Set(c =>
                    {
                        c.Params = preloaderResult;
                        c.Params.GameEnvironment.PrimaryFreeSpinIndicator = topFreeSpinIndicator;
                        c.Params.Jackpot = _jackpot;
                    }
                )
                .Set(c => c.ContestId = ContestId)
                .Set(c => c.MachineTouchHook = _machineTouchHook)
                .BuildAsync();
        }

        /// <summary>
        /// Loads the top panel before the slot controller; both must already exist.
        /// </summary>
        private void OnSlotLoad()
        {
            MachineTopPanel.Load();
            _slotController.Load();
        }

        /// <summary>
        /// Also unloads the "MachineIcons" content group, which OnSlotLoad does not load back.
        /// </summary>
        private void OnSlotUnload()
        {
            MachineTopPanel.Unload();
            _slotController.Unload();
            _contentProvider.Unload("MachineIcons");
        }

        /// <summary>
        /// async void: callers cannot await it or see its exceptions; the stop completes before the
        /// start begins.
        /// </summary>
        private async void OnSlotRestart()
        {
            await _slotController.StopAsync();
            await _slotController.StartAsync();
        }

        /// <summary>
        /// Starts the top panel synchronously, then awaits the slot start.
        /// </summary>
        private async void OnSlotStart()
        {
            MachineTopPanel.GetControllerBase.Start();
            await _slotController.StartAsync();
        }

        /// <summary>
        /// Stops the top panel first, then awaits the slot stop.
        /// </summary>
        private async void OnSlotStop()
        {
            MachineTopPanel.GetControllerBase.Stop();
            await _slotController.StopAsync();
        }

        /// <summary>
        /// Asks the Jackpots module synchronously whether this game and jackpot have a jackpot
        /// enabled. If so, all six promotion views get one shared JackpotPromotionsViewBehavior,
        /// and JackpotEnabled is published. It depends on _topPanelPromotionController being
        /// assigned.
        /// </summary>
        private void HideTopPanelPromotionsInJackpotGame()
        {
            var jackpotCommandParam = new JackpotEnabledForGameCommandParam
            {
                gameId = _gameInfo.GameId,
                jackpotId = _jackpot.JackpotId,
            };

            var isJackpotEnabled = _commandProxy.ExecuteSync<bool>("SM.Jackpots", "JackpotEnabledForGame",
                jackpotCommandParam);

            if (isJackpotEnabled)
            {
                var behavior = new JackpotPromotionsViewBehavior(MachineTopPanel.PromotionView);

                _topPanelPromotionController.PromotionsView = behavior;
                _topPanelPromotionController.XpPromotionView = behavior;
                _topPanelPromotionController.LevelPromotionView = behavior;
                _topPanelPromotionController.PiggyPromotionView = behavior;
                _topPanelPromotionController.SRPromotionView = behavior;
                _topPanelPromotionController.SalePromotionView = behavior;

                _eventBus.PublishSimple("SM.Jackpots", "JackpotEnabled");
            }
        }

        /// <summary>
        /// Portrait stops the promotions controller; any other orientation starts it.
        /// </summary>
        public void SetOrientationMode(GameOrientation orientation)
        {
            MachineTopPanel.SetOrientationMode(orientation);

            if (orientation == GameOrientation.Portrait)
            {
                _topPanelPromotionController.Stop();
            }
            else
            {
                _topPanelPromotionController.Start();
            }
        }

        /// <summary>
        /// The top panel is built first because the slot controller needs its free-spin indicator.
        /// The SlotReady subscription is set up before the slot controller is added, so OnSlotReady
        /// later removes the preloader and shows the top panel.
        /// </summary>
        private async Task Process(PreloaderController<SlotPreloaderResult>.CompleteResult result)
        {
            MachineTopPanel = await InitTopPanelController();

            _slotController = await InitSlotController(result.PreloaderResult, MachineTopPanel.FreeSpinIndicator);
            HideTopPanelPromotionsInJackpotGame();

            _controllerBase.AddController(MachineTopPanel.GetControllerBase);
            _componentContext.Resolve<MachinesEventAggregator>().SlotReady.Subscribe(OnSlotReady);
            _controllerBase.AddController(_slotController);
            // Counts one launch for each completed slot preloader result handled here.
            _machineGamerSettings.MachinesLaunchCount.Value++;
            Log.Info("Run WaitForResult in InitMachineGameController.Process(PreloaderController<SlotPreloaderResult>.CompleteResult result)");
            // The slot controller's result goes to Redirect(SlotController.ResultBase); this
            // method returns without waiting for it.
            _controllerBase.WaitForResult(_slotController.SlotResult, Redirect);
        }

        /// <summary>
        /// Unsubscribes itself so it runs once, removes the preloader from the tree, clears the
        /// field and only then makes the top panel view visible.
        /// </summary>
        private void OnSlotReady()
        {
            _componentContext.Resolve<MachinesEventAggregator>().SlotReady.Unsubscribe(OnSlotReady);
            _controllerBase.RemoveController(_slotPreloaderController.GetControllerBase);
            _slotPreloaderController = null;
            _topPanelView.Visible = true;
        }

        /// <summary>
        /// A slot Stop returns to the arena; ToBonusGame leads to the bonus preloader; any other
        /// result throws NotSupportedException.
        /// </summary>
        public Task Redirect(SlotController.ResultBase result)
        {
            switch (result)
            {
                case SlotController.StopResult _:
                    BackToArena(ArenaDestination.None, Room);
                    return TaskUtils.CompletedTask;
                case SlotController.ToBonusGameResult complete:
                    return Process(complete);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Snapshots the root view before anything changes, for the later snapshot-to-texture step
        /// on the way back to the slot. The invisible overlay covers building the bonus preloader,
        /// stopping the top panel, stopping and unloading the slot, and adding the preloader. It is
        /// disposed when the using block ends.
        /// </summary>
        private async Task Process(SlotController.ToBonusGameResult result)
        {
            await SnapshotInteractor.TakeSnapshot(_rootView, CancellationToken.None, false);

            PreloaderController<BonusPreloaderResultBase> bonusPreloaderController;
            using (_invisibleOverlayFactory.Show(_controllerBase.ViewContext))
            {
                bonusPreloaderController =
                    await _controllerContext.CreateEx<PreloaderController<BonusPreloaderResultBase>>()
                        .WithContext(_controllerBase.ViewContext.CreateChild())
                        .WithCanvas(_gameView)
                        .Set(c => c.Strategy = result.PreloaderStrategy
                                               ?? _bonusPreloaderStrategy.CreateStrategy(_gameInfo.GameId,
                                                   result.BonusPreloaderContext,
                                                   result.SendStartRequest,
                                                   result.SpinResponse))
                        .BuildAsync();

                MachineTopPanel.GetControllerBase.Stop();

                await _slotController.StopAsync();
                _slotController.Unload();

                _controllerBase.AddController(bonusPreloaderController);
            }

            Log.Info("Run WaitForResult in InitMachineGameController.Process(SlotController.ToBonusGameResult result)");
            _controllerBase.WaitForResult(bonusPreloaderController.PreloaderResult, Redirect);
        }

        /// <summary>
        /// Cancel returns to the arena, Stop goes back to the slot without a bonus, and Complete
        /// starts the bonus game.
        /// </summary>
        private Task Redirect(PreloaderController<BonusPreloaderResultBase>.ResultBase result)
        {
            switch (result)
            {
                case PreloaderController<BonusPreloaderResultBase>.CancelResult _:
                    BackToArena(ArenaDestination.None, Room);
                    return TaskUtils.CompletedTask;
                case PreloaderController<BonusPreloaderResultBase>.StopResult stop:
                    return Process(stop);
                case PreloaderController<BonusPreloaderResultBase>.CompleteResult complete:
                    return Process(complete);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Builds the bonus game from the preloader result and its bonus id. RemoveAndAdd swaps the
        /// finished preloader for the game, and the top panel stopped on entry to the bonus is
        /// restarted.
        /// </summary>
        private async Task Process(PreloaderController<BonusPreloaderResultBase>.CompleteResult result)
        {
            var bonusController = await _controllerContext.CreateEx<BonusGameController>()
                .WithContext(_controllerBase.ViewContext)
                .WithCanvas(_gameView)
                .Set(c => c.GameParams = result.PreloaderResult)
                .Set(c => c.GameId = _gameInfo.GameId)
                .Set(c => c.BonusId = result.PreloaderResult.BonusId)
                .BuildAsync();

            _controllerBase.RemoveAndAdd(result.Controller, bonusController);
            MachineTopPanel.GetControllerBase.Start();
            Log.Info("Run WaitForResult in InitMachineGameController.Process(PreloaderController<BonusPreloaderResultBase>.CompleteResult result)");
            _controllerBase.WaitForResult(bonusController.BonusResult, Redirect);
        }

        private async Task Process(PreloaderController<BonusPreloaderResultBase>.StopResult result)
        {
            // Controller should already be stopped, first -> get rid of it
            _controllerBase.RemoveController(result.Controller);

            // takes the snapshot of the screen(without slotController), and put this snapshot to texture for further background and canvas updates
            SnapshotInteractor.AddCurrentSnapshotToTexture();

            //display slotController scene back again (will be loaded as it was at the moment of switching to BonusScreenGame)
            using (_overlayFactory.Show(_controllerBase.ViewContext))
            {
                // The slot was unloaded on entry to the bonus, so it is loaded again here under
                // the overlay.
                await TaskUtils.Run(() => _slotController.Load(), CancellationToken.None);
            }

            // The snapshot stays until the slot has loaded, so the load is hidden behind the
            // frozen image.
            SnapshotInteractor.RemoveSnapshot();

            MachineTopPanel.GetControllerBase.Start();
            await _slotController.StartAsync();
            // Reports an empty bonus (id 0, win 0, WinType.Normal) so the slot continues as if the
            // bonus produced nothing.
            _slotController.SetBonusResult(0, 0d, WinType.Normal, false, null, null, _slotController.StopToken);
            Log.Info("Run WaitForResult in InitMachineGameController.Process(PreloaderController<BonusPreloaderResultBase>.StopResult result)");
            _controllerBase.WaitForResult(_slotController.SlotResult, Redirect);
        }

        /// <summary>
        /// Stop returns to the arena, Complete hands the win back to the slot, Replay opens a new
        /// bonus preloader, and any other result throws NotSupportedException.
        /// </summary>
        private Task Redirect(BonusGameController.ResultBase result)
        {
            switch (result)
            {
                case BonusGameController.StopResult _:
                    BackToArena(ArenaDestination.None, Room);
                    return TaskUtils.CompletedTask;
                case BonusGameController.CompleteResult complete:
                    return Process(complete);
                case BonusGameController.ReplayBonusResult replay:
                    return Process(replay);
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// The win is passed to the slot before the bonus controller is removed. stopToken starts
        /// as the bonus controller's token and switches to the slot's only if the slot is reloaded.
        /// </summary>
        private async Task Process(BonusGameController.CompleteResult result)
        {
            var stopToken = result.Controller.StopToken;

            _slotController.SetBonusResult(result.BonusId, result.TotalWin, result.WinType, result.Share,
                result.LastBonusResponse, result.LastScatterResponse, stopToken);
            _controllerBase.RemoveController(result.Controller);

            var commandsProvider = _commandFactory.Get<IFeatureAvailabilityByIdProvider>();
            // The slot is reloaded and restarted only when no further bonus feature is queued or
            // running. Example: another bonus pending skips the reload, and BonusGameEndedEvent
            // carries the bonus controller's token.
            if (!commandsProvider.HasNextFeature(FeatureKey.BonusManagerId) &&
                !commandsProvider.IsFeatureRunning(FeatureKey.BonusManagerId))
            {
                // The current snapshot stays on screen while the slot loads under the overlay, and
                // is removed afterwards.
                SnapshotInteractor.AddCurrentSnapshotToTexture();

                using (_overlayFactory.Show(_controllerBase.ViewContext))
                {
                    await TaskUtils.Run(() => _slotController.Load(), CancellationToken.None);
                }

                SnapshotInteractor.RemoveSnapshot();
                await _slotController.StartAsync();
                stopToken = _slotController.StopToken;
            }

            // Sent downward through the tree in both branches; the next slot result is then routed
            // to Redirect again.
            _controllerBase.DispatchDivingEvent(new BonusGameEndedEvent(result.BonusId, result.TotalWin,
                result.WinType,
                result.LastBonusResponse, result.LastScatterResponse, stopToken, false));
            Log.Info("Run WaitForResult in InitMachineGameController.Process(BonusGameController.CompleteResult result)");
            _controllerBase.WaitForResult(_slotController.SlotResult, Redirect);
        }

        /// <summary>
        /// Replays with the start request always sent. It swaps the finished bonus controller for a
        /// new preloader and stops the top panel, and the result goes back to Redirect for bonus
        /// preloaders, so a Complete starts another bonus game.
        /// </summary>
        private async Task Process(BonusGameController.ReplayBonusResult result)
        {
            PreloaderController<BonusPreloaderResultBase> bonusPreloaderController;
            using (_invisibleOverlayFactory.Show(_controllerBase.ViewContext))
            {
                bonusPreloaderController =
                    await _controllerContext.CreateEx<PreloaderController<BonusPreloaderResultBase>>()
                        .WithContext(_controllerBase.ViewContext.CreateChild())
                        .WithCanvas(_gameView)
                        .Set(c => c.Strategy = _bonusPreloaderStrategy.CreateStrategy(_gameInfo.GameId,
                            result.BonusPreloaderContext, true, result.SpinResponse))
                        .BuildAsync();

                MachineTopPanel.GetControllerBase.Stop();

                _controllerBase.RemoveAndAdd(result.Controller, bonusPreloaderController);
            }

            Log.Info("Run WaitForResult in InitMachineGameController.Process(BonusGameController.ReplayBonusResult result)");
            _controllerBase.WaitForResult(bonusPreloaderController.PreloaderResult, Redirect);
        }

        /// <summary>
        /// Not cached; every use resolves again from the orchestrator's machines component context.
        /// </summary>
        private ISnapshotInteractor SnapshotInteractor =>
            _orchestrator.MachinesComponentContext.Resolve<ISnapshotInteractor>();

        /// <summary>
        /// The first call records the result type; later calls only log a warning. Every call still
        /// resets the balance delta, tries to set GameResult (a no-op after the first), sends
        /// GameCompleteEvent down and bubbles OpenArenaEvent up.
        /// </summary>
        private void Complete(ResultBase result)
        {
            if (_completeResultType != null)
            {
                Log.Warn(LogCategory.Machine | LogCategory.Core,
                    "Trying to set result " + result.GetType().FullName + " when it is already set to " +
                    _completeResultType.FullName);
            }
            else
            {
                _completeResultType = result.GetType();
                Log.Info(LogCategory.Machine | LogCategory.Core,
                    "Completing controller with result " + _completeResultType.FullName);
            }

            _balanceProvider.Balance.ResetDeltaSilent();
            _gameResult.TrySetResult(result);
            _controllerBase.DispatchDivingEvent(GameCompleteEvent.Default);
            _controllerBase.DispatchBubblingEvent(OpenArenaEvent.Default);
        }

        /// <summary>
        /// One shared logger for all instances; its messages name the Process overload that
        /// registered each WaitForResult.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger("MachineGameController");
    }
}
