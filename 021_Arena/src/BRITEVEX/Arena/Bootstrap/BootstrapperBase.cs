/*
 * Builds the application's Autofac container in a fixed order, then adds game-owned objects in a
 * later registration pass. Initialize stores the game, the early bootstrapper, two thread contexts
 * and the offline options in fields, then starts Register. Register fills one ContainerBuilder
 * with global services, views, behaviors, commands, extra modules and the offline options, builds
 * it and publishes it through Container. Loading progress is reported to the early bootstrapper's
 * event aggregator after services, after views and once the container is finished.
 * FinalizeRegistration reads Game and Container, so it can only run after the task returned by
 * Initialize completes.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ApiCommunication.API.Infra.Conveyor;
using ApiCommunication.Network;
using AppleId;
using ArtEngine.Base.ArtEngine.Loader;
using Autofac;
using Autofac.Core;
using ContentSystem;
using ContentSystem.Resources;
using Core.Cache;
using Core.Crashes;
using Core.Network;
using Core.Settings;
using Core.Utils;
using DynamicConfig;
using EventBus.Events.Data;
using EventBus.Extensions.Commands;
using Evtero.Src.Utils;
using Evtero.Storage;
using Evtero.Threading;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.Controllers.Infra;
using SYDENOR.Common.Env;
using SYDENOR.Common.Logging;
using SYDENOR.Common.Navigation;
using SYDENOR.Common.Network;
using SYDENOR.Common.PerfomanceMonitor;
using SYDENOR.Common.Screen;
using SYDENOR.Common.Settings;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.Sound;
using SYDENOR.Common.Time;
using SYDENOR.Common.ToastNotifications;
using SYDENOR.Common.UI;
using SYDENOR.Common.UI.Behaviors;
using SYDENOR.Common.UI.Controls.V3.Factory;
using SYDENOR.Common.UI.TextAnimator;
using SYDENOR.Common.UI.ViewContext;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.Polling;
using SYDENOR.Common.Utils.Polling.Implementation;
using SYDENOR.Common.Utils.TaskResultNode;
using SYDENOR.Common.View;
using SYDENOR.Common.View.CanvasFactory;
using SYDENOR.Common.View.CanvasPresenter;
using SYDENOR.Common.View.Communication;
using SYDENOR.Common.View.Snapshot;
using BRITEVEX.Analytics.ExtraExceptions;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Arena.About.Provider;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.Arena.DeleteGame;
using BRITEVEX.Arena.Arena.Arena.Facelift;
using BRITEVEX.Arena.Arena.Banner;
using BRITEVEX.Arena.Arena.Banner.View;
using BRITEVEX.Arena.Arena.Commands;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts.Commands.EventBus;
using BRITEVEX.Arena.Arena.GameIconAssistant;
using BRITEVEX.Arena.Arena.GameIconAssistant.GameIconBuilders;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Arena.AssetsPermissions.Command;
using BRITEVEX.Arena.AssetsPermissions.Controller;
using BRITEVEX.Arena.AssetsPermissions.Settings;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.Arena.Contracts;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using BRITEVEX.Arena.Load.LoadScreenPopups;
using BRITEVEX.Arena.Login.Maintenance;
using BRITEVEX.Arena.Maintenance;
using BRITEVEX.Arena.Panels.Bottom.DynamicIcon;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.Arena.Panels.Bottom.Icons.Go4It;
using BRITEVEX.Arena.Panels.Bottom.Icons.NewBadge;
using BRITEVEX.Arena.Panels.Bottom.Icons.SlotoCardsBingo;
using BRITEVEX.Arena.Panels.Bottom.Icons.Tournamania;
using BRITEVEX.Arena.Panels.MainMenu;
using BRITEVEX.Arena.Panels.TopPanelParts;
using BRITEVEX.Arena.Registration;
using BRITEVEX.Arena.SessionExpired;
using BRITEVEX.Arena.ThirdParty.Render.Bootstrap;
using BRITEVEX.Arena.Vibration;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.AutofacExtensions.Controllers;
using BRITEVEX.AutofacExtensions.Factories;
using BRITEVEX.BoardGame.Registration;
using BRITEVEX.CommonViews.BalanceAnimation;
using BRITEVEX.CommonViews.Items;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.CommonViews.Popups;
using BRITEVEX.CommonViews.Scroll.Factory;
using BRITEVEX.Contracts.Common;
using BRITEVEX.Contracts.Events;
using BRITEVEX.Contracts.Notifications;
using BRITEVEX.Contracts.Property;
using BRITEVEX.Contracts.RateUs;
using BRITEVEX.Contracts.Rewards;
using BRITEVEX.Contracts.Routing;
using BRITEVEX.Contracts.Session;
using BRITEVEX.Contracts.Settings;
using BRITEVEX.EventBusExtensions.RequestCommands;
using BRITEVEX.FunnelService.Bootstrap;
using BRITEVEX.GameNRE;
using SM.GameSettings.Bootstrap;
using BRITEVEX.Games.API.GameIcon;
using BRITEVEX.Games.API.Games;
using BRITEVEX.Games.API.Overlay;
using BRITEVEX.Games.API.View;
using BRITEVEX.Games.Overlay;
using SM.MAAS.Machines.Registration;
using SM.Machine.SSFF;
using BRITEVEX.Machines;
using BRITEVEX.Machines.Bind;
using BRITEVEX.Machines.CoinsPerDollar.Service;
using BRITEVEX.Machines.Composition;
using BRITEVEX.Machines.Controllers.PreloaderStrategy;
using BRITEVEX.Machines.LevelUp;
using BRITEVEX.Machines.Load;
using BRITEVEX.Machines.MiniGames.Infra;
using BRITEVEX.Machines.PlayOnLowBet.Registration;
using BRITEVEX.Machines.Settings;
using BRITEVEX.Machines.Slots;
using BRITEVEX.Machines.Slots.Components;
using BRITEVEX.Machines.Slots.Components.Infra;
using BRITEVEX.Machines.Tournamania;
using SM.Migration.Base.Bootstrapper;
using SM.Mobile.SocialLogin.AppleSignIn.Settings;
using SM.Network.Registration;
using SM.Network.Settings;
using BRITEVEX.Orchestrator.Registration;
using BRITEVEX.Presenters.Presenter;
using BRITEVEX.Promotions;
using BRITEVEX.Promotions.Api;
using BRITEVEX.Promotions.Contracts;
using BRITEVEX.RemoteResourcesExtensions;
using BRITEVEX.RemoteResourcesExtensions.Assets.Logic;
using BRITEVEX.RemoteResourcesExtensions.Contracts;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.ApplicationLoading;
using BRITEVEX.Shared.Assets.Command;
using BRITEVEX.Shared.Assets.Controllers;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.ChoosePromoAfterPurchase;
using BRITEVEX.Shared.Collectibles;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.CompositionModules;
using BRITEVEX.Shared.ContactSupport;
using BRITEVEX.Shared.CouponService;
using BRITEVEX.Shared.DrinksOnUs;
using BRITEVEX.Shared.FeatureInfoVideo;
using BRITEVEX.Shared.FeatureInfoVideo.Controller;
using BRITEVEX.Shared.Friends;
using BRITEVEX.Shared.Friends.UI;
using BRITEVEX.Shared.GameMode;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.GlobalAppParams;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.InApp.Views.ArenaBanner;
using BRITEVEX.Shared.Journey;
using BRITEVEX.Shared.Loader;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.OneConnect.Bootstrap;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.PerformanceMonitor;
using BRITEVEX.Shared.PidInfo;
using BRITEVEX.Shared.Promotion.GameMania;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.RateUs.RateUsAfterBigWin;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.SlotoClub;
using BRITEVEX.Shared.SocialNetwork;
using BRITEVEX.Shared.Utils;
using BRITEVEX.Shared.VipBox;
using BRITEVEX.SlotoCards.Registration;
using BRITEVEX.SlotoCards.Settings;
using SM.SlotSnakes;
using BRITEVEX.Social.Bootstrap;
using BRITEVEX.Social.Facebook.Permissions;
using SM.StaticAssetsLoadingSettings;
using BRITEVEX.TextResources;
using BRITEVEX.Viper.Extensions.Bootstrap;
using XLog;
using IContainer = Autofac.IContainer;

namespace BRITEVEX.Arena.Bootstrap
{
    /// <summary>
    /// Holds the bootstrap state that Initialize, the registration methods and FinalizeRegistration
    /// share; subclasses supply the extra modules and may override the virtual registration steps.
    /// </summary>
    public abstract class BootstrapperBase
    {
        /// <summary>
        /// Shared by all instances; used for the trace lines that mark each registration stage and
        /// the info lines when the container is built and finalized.
        /// </summary>
        private static readonly Logger Log = LogManager.Default.GetLogger<BootstrapperBase>();

        /// <summary>
        /// Set once by the constructor and read only in RegisterAdditionalModules; a null sequence
        /// would make that foreach throw a NullReferenceException, while an empty one adds nothing.
        /// </summary>
        protected readonly IEnumerable<IModuleBootstrapper> AdditionalModules;
        /// <summary>
        /// Assigned in Initialize before registration starts; RegisterGlobalServices and
        /// FinalizeRegistration read it, so it must be set before the container is built or
        /// finalized.
        /// </summary>
        protected RenvatraGame Game;
        /// <summary>
        /// Supplies the crash reporter, the two event aggregators and the early analytics objects
        /// that RegisterGlobalServices puts into the container, and receives the loading-progress
        /// events.
        /// </summary>
        protected EarlyBootstrapper EarlyBootstrapper;

        /// <summary>
        /// Thread contexts kept until RegisterRemoteAssets hands them to RemoteResourcesModule and
        /// RemoteAssetsModule; each module gets its own context.
        /// </summary>
        private ThreadWithContext _remoteResourcesThreadWithContext;
        private ThreadWithContext _remoteAssetsThreadWithContext;
        /// <summary>
        /// Read during registration for the offline flags and must be non-null: its FullOffline
        /// property is dereferenced directly when NotificationModule and several settings and
        /// controllers are registered.
        /// </summary>
        private OfflineModeOptions _offlineModeOptions;

        /// <summary>
        /// Null until the task from Initialize completes; Register assigns it only after the
        /// container is fully built and ModulesUpdaterHandler has been created.
        /// </summary>
        public IContainer Container { get; set; }

        protected BootstrapperBase(IEnumerable<IModuleBootstrapper> additionalModules)
        {
            AdditionalModules = additionalModules;
        }

        /// <summary>
        /// Entry point. Every field is assigned before Register runs, because the registration
        /// methods read them. The returned task completes once Container is set, and callers must
        /// await it before calling FinalizeRegistration.
        /// </summary>
        public Task Initialize(RenvatraGame game,
            ThreadWithContext remoteResourcesThreadWithContext,
            ThreadWithContext remoteAssetsThreadWithContext,
            EarlyBootstrapper earlyBootstrapper,
            OfflineModeOptions offlineModeOptions)
        {
            _remoteResourcesThreadWithContext = remoteResourcesThreadWithContext;
            _remoteAssetsThreadWithContext = remoteAssetsThreadWithContext;
            _offlineModeOptions = offlineModeOptions;
            Game = game;
            EarlyBootstrapper = earlyBootstrapper;

            return Register();
        }

        private async Task Register()
        {
            // Everything from creating the builder to Build runs inside the delegate given to
            // TaskUtils.Run, and only the finished container leaves it; Container is assigned
            // afterwards, so no caller sees a half-registered container.
            var builtContainer = await TaskUtils.Run<IContainer>(async () =>
            {
                // The tracked loading period is tied to this using scope. It covers registration,
                // Build and the ModulesUpdaterHandler activation, and it ends when the container
                // is returned.
                using (var track = LoadingTimeTracker.TrackTimePeriod(LoadingTimeTracker.BootstrapperRegistration))
                {
                    var builder = new ContainerBuilder();

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering services...");
                    // Awaited because the method is virtual and returns a Task. The base version
                    // finishes synchronously, but an override may do asynchronous work before
                    // views are registered.
                    await RegisterGlobalServices(builder);
                    // Progress steps are raised in a fixed order: Services here, Views after view
                    // registration, and Container once the built container has been assigned.
                    RegistrationStepCompleted(ApplicationLoadingStep.Services);

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering views...");
                    // Autofac resolves a single service from its last registration. Anything
                    // registered from here on, including the platform-specific modules, can
                    // therefore replace a default registered in RegisterGlobalServices.
                    RegisterViews(builder);
                    RegistrationStepCompleted(ApplicationLoadingStep.Views);
                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering behaviors...");
                    RegisterBehaviors(builder);

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering commands...");
                    RegisterCommands(builder);

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering platform-specific modules...");
                    // Platform modules come after the shared registrations, which lets them
                    // override the defaults for the same service.
                    RegisterAdditionalModules(builder);

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Registering game mode modules...");
                    RegisterStandMode(builder);

                    // ModulesUpdaterHandler is registered as a singleton here and resolved right
                    // after Build with the container itself as its constructor argument; because
                    // it is a singleton, the container keeps that instance alive.
                    builder.RegisterType<ModulesUpdaterHandler>().SingleInstance();
                    builder.RegisterModule(new DependentActivationsModule());

                    Log.Trace(LogCategory.Application | LogCategory.Init, "Building container...");
                    var container = builder.Build();
                    // The resolved instance is not stored; resolving it is what creates the
                    // singleton. The NamedParameter must match a constructor parameter called
                    // container, otherwise Autofac would look the argument up as an ordinary
                    // service instead.
                    container.Resolve<ModulesUpdaterHandler>(new NamedParameter("container", container));
                    return container;
                }
            }, CancellationToken.None);
            Container = builtContainer;
            RegistrationStepCompleted(ApplicationLoadingStep.Container);
            Log.Info("Container constructed!");
        }

        private void RegisterStandMode(ContainerBuilder builder)
        {
            // Registers the same options object that is held in _offlineModeOptions, so types can
            // take OfflineModeOptions as a constructor argument; several registrations also pass
            // it, or its FullOffline flag, by parameter name.
            builder.RegisterInstance(_offlineModeOptions);
        }

        /// <summary>
        /// Second registration pass: puts game-owned instances into the modules bootstrapper's
        /// builder, then calls UpdateBuilder with the container built by Register. Container and
        /// Game are read here, so this must run after the task from Initialize has completed.
        /// </summary>
        public void FinalizeRegistration(ModulesBootstrapper modulesBootstrapper)
        {
            // Instances marked ExternallyOwned are never disposed by Autofac, so their lifetime
            // stays with Game.
            modulesBootstrapper.Builder.RegisterInstance(Game.TouchTranslator).ExternallyOwned();
            modulesBootstrapper.Builder.RegisterInstance(Game.DymanicContentRegistrar).As<IDymanicContentRegistrar>()
                .ExternallyOwned();
            // Registered as itself and as IScreenSettings, so both services resolve to the one
            // Game.ScreenSettings object.
            modulesBootstrapper.Builder.RegisterInstance(Game.ScreenSettings).AsSelf().As<IScreenSettings>();
            // AsImplementedInterfaces exposes the screen manager under each interface it
            // implements, and all of them point at the same instance.
            modulesBootstrapper.Builder.RegisterInstance(Game.ScreenManager).AsSelf().AsImplementedInterfaces()
                .ExternallyOwned();
            modulesBootstrapper.Builder.RegisterInstance(Game.ContentProvider).As<IContentProvider>().ExternallyOwned();
            // One settings object answers both IDownloadAssetsSettings and IAssetsLocaleReader.
            modulesBootstrapper.Builder.RegisterInstance(Game.DownloadAssetsSettings).As<IDownloadAssetsSettings>()
                .As<IAssetsLocaleReader>()
                .SingleInstance();
            // Game.RootStorage becomes the IFileStorage service of this pass.
            modulesBootstrapper.Builder.RegisterInstance(Game.RootStorage).As<IFileStorage>().SingleInstance();

            // Called last, so every registration above is already on the builder before it is
            // applied together with the built container.
            modulesBootstrapper.UpdateBuilder(Container);
            Log.Info("Registration finalized!");
        }

        /// <summary>
        /// Raises UpdateLoadingProgress on the early bootstrapper's aggregator with the finished
        /// step. It is called inside the registration delegate for the first two steps and after it
        /// for the Container step.
        /// </summary>
        private void RegistrationStepCompleted(ApplicationLoadingStep step)
        {
            EarlyBootstrapper.AppLoadingEventAggregator.UpdateLoadingProgress.Raise(step);
        }

        [Conditional("DEV_BUILD")]
        private static void CheckRegistrations(IContainer container)
        {
            var controllersRegisteredAsExternallyOwneds = container.ComponentRegistry.Registrations
                .Select(r => new
                {
                    r,
                    service = r.Services.OfType<TypedService>().FirstOrDefault(),
                })
                .Where(a => a.service != null)
                .Select(a => new
                {
                    a.r,
                    a.service,
                    isController = a.service.ServiceType.IsAssignableTo<ControllerBase>(),
                })
                .Where(a => a.isController && a.r.Ownership != InstanceOwnership.ExternallyOwned)
                .Select(a => a.service.ServiceType)
                .ToArray();
            Guard.IsFalse(controllersRegisteredAsExternallyOwneds.Any(),
                $"Controllers {string.Join(", ", controllersRegisteredAsExternallyOwneds.Select(t => t.Name))} are registered with wrong ownership"
            );
        }

        /// <summary>
        /// Registers the application-wide services and feature modules, using three lifetimes.
        /// SingleInstance gives one object per container and InstancePerLifetimeScope one per
        /// scope. InstancePerMatchingLifetimeScope("Authenticated") gives one per scope tagged
        /// Authenticated, and resolving such a service outside a scope with that tag makes Autofac
        /// throw. Registrations with no lifetime create a new instance on every resolve.
        /// </summary>
        protected virtual Task RegisterGlobalServices(ContainerBuilder builder)
        {
            // Registered before the other services; the reporter comes from the early crash
            // handler setup.
            RegisterExceptionReporter(builder);

            // Both aggregators are the early bootstrapper's own instances, so subscribers attached
            // before the container existed and container-resolved code share the same objects.
            builder.RegisterInstance(EarlyBootstrapper.AppEventAggregator);
            builder.RegisterInstance(EarlyBootstrapper.AppLoadingEventAggregator);
            builder.RegisterType<AppMonitor>().SingleInstance();
            // One Game object is exposed as RenvatraGame, Evtero.Game and SlotsGame;
            // ExternallyOwned keeps Autofac from disposing it when the container is disposed.
            builder.RegisterInstance(Game).As<RenvatraGame>().As<Evtero.Game>().As<SlotsGame>().SingleInstance()
                .ExternallyOwned();
            builder.RegisterInstance(Game.Platform.GameThreadEnvironment).As<IThreadEnvironment>().SingleInstance()
                .ExternallyOwned();
            builder.RegisterInstance(Game.Navigator).ExternallyOwned();
            // InstancePerDependency: each resolve gets a fresh ContentBuilder.
            builder.RegisterType<ContentBuilder>().As<IContentBuilder>().InstancePerDependency();
            builder.RegisterInstance(Game.EventAggregator).AsSelf().As<IAppEvents>().ExternallyOwned();

            // Built eagerly with the Game field's current value, unlike type registrations, which
            // are constructed on first resolve.
            builder.RegisterInstance(new FpsMonitor(Game)).SingleInstance();
            builder.RegisterType<DevicePerformanceMonitor>().SingleInstance();
            builder.RegisterType<RenvatraGlobalAppParams>().As<IGlobalAppParams>()
                .SingleInstance();
            // Exposed as itself and as IModulesOrchestrator; both resolve to one shared instance
            // that the container does not dispose.
            builder.RegisterType<ModulesOrchestrator>().AsSelf().As<IModulesOrchestrator>().SingleInstance()
                .ExternallyOwned();
            builder.RegisterType<RootModuleController>().ExternallyOwned();
            builder.RegisterType<DateTimeService>().As<IDateTimeService>();
            // One GameSession per Authenticated scope serves seven service types, so session,
            // games, promotions, properties and club model data all come from the same object. The
            // per-user settings providers below resolve GameSession, which ties them to the same
            // scope.
            builder.RegisterType<GameSession>().AsSelf().As<IGameSession>().As<IGamesProvider>()
                .As<IPromotionProvider>()
                .As<IPropertyProvider>().As<ISlotoClubModelRepositoryProvider>().As<ISlotoClubModelRepositorySaver>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<LoginModeProvider>().AsSelf().As<ILoginModeProvider>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<ClientTypeProvider>().AsSelf().As<IClientTypeProvider>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<LateEventBusRequestCommandSubscriberStarter>().AsSelf()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<MobileStartupSocialPlatformProvider>().As<IStartupSocialPlatformProvider>()
                .SingleInstance();
            builder.RegisterType<StartupClientTypeProvider>().As<IStartupClientTypeProvider>();
            builder.RegisterType<BRITEVEX.InApp.API.Common.UserMessagesRepository>().As<BRITEVEX.InApp.API.Common.IUserMessagesRepository>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // The constructor's Core.Storage.IDirectory argument is filled with the registration
            // named ImageCacheDirectory instead of the default directory service.
            builder.RegisterType<CacheManager>().SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<Core.Storage.IDirectory>("ImageCacheDirectory"));
            // JsonObjectSerializer and FilePerKeyValueStorage have no lifetime set, so each
            // IKeyValueStorage resolve builds a new storage; the settings providers below rely on
            // this to give each store its own directory.
            builder.RegisterType<JsonObjectSerializer>().As<Core.Settings.IObjectSerializer>();
            builder.RegisterType<FilePerKeyValueStorage>().As<Core.Settings.IKeyValueStorage>();
            // Every string constructor argument receives the device's PlatformType converted with
            // ToString. The resolver is a singleton, so the value is read once, on first resolve.
            builder.RegisterType<ScenePathResolver>().AsSelf().As<ContentSystem.Scenes.IMultiPathResolver>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(string),
                    (pi, c) => c.Resolve<SYDENOR.Common.Env.IDeviceInfo>().PlatformType.ToString()).SingleInstance();
            builder.RegisterType<ResourceFactory>().InstancePerLifetimeScope();
            builder.RegisterType<DelayWrapper>().As<IDelayWrapper>();
            // The scene factory, UI control resolver and presenter resolver are per lifetime
            // scope, so each scope builds scenes with its own set.
            builder.RegisterType<ContentSystem.Scenes.MultiPathSceneFactory>().As<ContentSystem.Scenes.SceneFactory>()
                .InstancePerLifetimeScope();
            builder.RegisterType<AutofacUiControlResolver>().As<ContentSystem.Scenes.IUiControlResolver>().InstancePerLifetimeScope();
            builder.RegisterType<PresenterResolver>().As<IPresenterResolver>().InstancePerLifetimeScope();
            builder.RegisterType<UiControlSceneMetadataResolver>().As<ContentSystem.Scenes.IUiControlSceneMetadataResolver>()
                .SingleInstance();
            // These node and animation factories are ExternallyOwned with no lifetime, so each
            // resolve makes a new factory that Autofac does not dispose.
            builder.RegisterType<ImageStreamNodeFactory>().As<IImageStreamNodeFactory>().ExternallyOwned();
            builder.RegisterType<FadeNodeFactory>().As<IFadeNodeFactory>().ExternallyOwned();
            builder.RegisterType<HighlightingNodesComponentFactory>().As<IHighlightingNodesComponentFactory>();
            builder.RegisterType<AnimatorFactory>().As<IAnimatorFactory>().ExternallyOwned();
            builder.RegisterType<CountdownFactory>().As<ICountdownFactory>().ExternallyOwned();
            builder.RegisterType<SnapshotItemFactory>().As<ISnapshotItemFactory>().ExternallyOwned();
            // UIFactory is per lifetime scope and exposed as itself and as IUIFactory, so within a
            // scope both resolve to the same factory.
            builder.RegisterType<UIFactory>().AsSelf().As<IUIFactory>().InstancePerLifetimeScope();
            builder.RegisterType<ContentSystem.Scenes.UIFactoryImplementor>().As<ContentSystem.Scenes.IUIFactoryImplementor>();
            builder.RegisterType<PresenterFactory>().As<IPresenterFactory>().InstancePerLifetimeScope();
            builder.RegisterType<DefaultTableNodeFactory>().As<ITableNodeFactory>();
            builder.RegisterType<StaticTableNodeFactory>();
            builder.RegisterType<ProgressAnimatorFactory>().As<IProgressAnimatorFactory>().ExternallyOwned();
            builder.RegisterType<WebImageNodeProvider>().As<IWebImageNodeProvider>().ExternallyOwned();
            builder.RegisterType<StreamSoundPlayerProvider>().As<IStreamSoundPlayerProvider>().ExternallyOwned();
            builder.RegisterType<TextAnimator>().As<ITextAnimator>();
            builder.RegisterType<RemoteUIFactory>().InstancePerLifetimeScope();
            builder.RegisterType<ScopedUiFactoryUiFactoryConfiguration>().As<IScopedUiFactoryConfiguration>();
            // RegularOverlayFactory is a container-wide singleton, while the segmented factory
            // used for IOverlayFactory and IOverlayFactoryWithText exists once per Authenticated
            // scope.
            builder.RegisterType<RegularOverlayFactory>().AsSelf().As<IAnonimusOverlayFactory>().SingleInstance();
            builder.RegisterType<SegmentedOverlayFactory>().As<IOverlayFactory>().As<IOverlayFactoryWithText>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // Built through a lambda with its parameterless constructor on first resolve, then
            // cached as a singleton.
            builder.Register(ctx => new OverlaySettings()).SingleInstance();
            builder.RegisterType<InvisibleOverlayFactory>().AsSelf().SingleInstance();
            builder.RegisterType<FadeOverlayFactory>().AsSelf().SingleInstance();
            builder.RegisterType<BlackOverlayFactory>().AsSelf().SingleInstance();
            builder.RegisterType<GameContentHierarchyBuilder>().AsSelf();
            builder.RegisterType<EmbeddedGamesAssetsMap>().AsSelf().SingleInstance();
            // The fourth argument picks the directory. When RemoteResourcesMode.IsOverride is true
            // it is RemoteResourcesOverrideDirectory; otherwise it is the same
            // RemoteResourcesDirectory passed as the third argument. The flag is read each time
            // the lambda runs, and with no lifetime set the lambda runs on every resolve.
            builder.Register(ctx => new GameContentProvider(ctx.Resolve<Evtero.Game>(),
                ctx.Resolve<GameContentHierarchyBuilder>(),
                ctx.ResolveNamed<Core.Storage.IDirectory>("RemoteResourcesDirectory"),
                RemoteResourcesMode.IsOverride
                    ? ctx.ResolveNamed<Core.Storage.IDirectory>("RemoteResourcesOverrideDirectory")
                    : ctx.ResolveNamed<Core.Storage.IDirectory>("RemoteResourcesDirectory")));
            // The V3 provider reads from the file storage and from the directory named
            // RemoteAssetsDirectory, not from the remote resources directories.
            builder.Register(ctx => new GameContentProviderV3(ctx.Resolve<IFileStorage>(),
                ctx.Resolve<GameContentHierarchyBuilder>(),
                ctx.ResolveNamed<Core.Storage.IDirectory>("RemoteAssetsDirectory")));
            // The factory is one singleton, but the provider registered below is produced by
            // GetProvider on every resolve; ExternallyOwned leaves disposing those providers to
            // the caller.
            builder.RegisterType<GameIconProviderFactory>().SingleInstance();
            builder.Register(ctx => ctx.Resolve<GameIconProviderFactory>().GetProvider()).ExternallyOwned();
            builder.RegisterType<CommandFactory>().AsSelf().As<ICommandFactory>().InstancePerLifetimeScope();
            builder.RegisterType<UnauthorizedSessionHandler>().SingleInstance();
            builder.RegisterType<MachinesEventAggregator>().SingleInstance();
            builder.RegisterType<SocialNetworkEventAggregator>().As<ISocialNetworkEventAggregator>().SingleInstance();
            builder.RegisterType<PermissionsCommand>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PromotionSharingSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PromotionsUpdateService>().InstancePerLifetimeScope();
            builder.RegisterType<TournamaniaGameController>().ExternallyOwned();
            builder.RegisterType<TournamaniaMachinesModuleStarter>().As<IFeatureModuleStartable>().SingleInstance();
            builder.RegisterType<TournamaniaPanelActivationController>().ExternallyOwned();
            builder.RegisterType<GameIconAssistantController>().ExternallyOwned();
            builder.RegisterType<TrillionaireFeatureIconCustomizer>().As<IGameIconCustomizer>();
            builder.RegisterType<InnerCircleAvailableSettings>().As<IInnerCircleAvailableSettings>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // Virtual step placed before the feature modules; an override that does not call the
            // base version drops both remote modules.
            RegisterRemoteAssets(builder);
            // Feature modules follow. Autofac applies module registrations in the order the
            // modules were added, so a later module can replace an earlier one's default for the
            // same service.
            builder.RegisterModule(new TextResourceModule());
            builder.RegisterModule(new SM.Localization.LocalizationModule());
            builder.RegisterModule(new AuthentecatedFirstpassModule());
            builder.RegisterModule(new ReloginModule());
            builder.RegisterModule(new NetworkModule());
            builder.RegisterModule(new InGameNotificationsModule());
            builder.RegisterModule(new SlotoClubModule());
            builder.RegisterModule(new CollectiblesModule());
            builder.RegisterModule(new SlotoCardsModule());
            builder.RegisterModule(new BoardGameModule());
            builder.RegisterModule(new SlotSnakeModule());
            builder.RegisterModule(new OnBoardingModule());
            builder.RegisterModule(new HiddenObjectArenaModule());
            // The analytics module receives the LoadingTimeEventSender instance that the early
            // bootstrapper created, rather than a new sender.
            builder.RegisterModule(new AnalyticsModule(EarlyBootstrapper.EarlyRenvatraAnalytics.LoadingTimeEventSender));
            builder.RegisterModule(new RegistrationRemindersModule());
            builder.RegisterModule(new SessionTrackingModule());
            builder.RegisterModule(new LoyaltyTrsModule());
            builder.RegisterModule(new GiftsModule());
            builder.RegisterModule(new MachinesCompositionModule(true));
            builder.RegisterModule(new BottomPanelIconsModule());
            builder.RegisterModule(new ClansModule());
            builder.RegisterModule(new MachinesServiceModule());
            builder.RegisterModule(new PlayOnLowBetModule());
            builder.RegisterModule(new PlayerProfileArenaModule());
            builder.RegisterModule(new NewsFeedArenaModule());
            builder.RegisterModule(new SettingsModule());
            builder.RegisterModule(new ArenaModule());
            builder.RegisterModule(new MachinesModuleMaas());
            builder.RegisterModule(new GameSettingsModule());
            builder.RegisterModule(new FunnelServiceModule());
            builder.RegisterType<RewardFiltersExecutor>().As<IRewardFiltersExecutor>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<RequestBonusXmlPreloaderStrategy>();
            builder.RegisterType<NoRequestBonusXmlPreloaderStrategy>();
            builder.RegisterType<AppleSignInSettings>().As<IAppleSignInSettings>();
            builder.RegisterType<AppleIdStub>().As<IAppleId>();
            builder.RegisterType<ComponentFactory>();
            builder.RegisterType<SlotContextInitializer>()
                .As<ISlotContextInitializer>().InstancePerMatchingLifetimeScope("Authenticated");
            // Collects every ISlotFactory registered under the name SlotFactory and wraps them in
            // one composite, which becomes the default ISlotFactory and ISlotFactoryInfo. The
            // named registrations use a separate service key, so the composite does not receive
            // itself.
            builder.Register(ctx =>
                    new CompositeSlotFactory(ctx.ResolveNamed<IEnumerable<ISlotFactory>>("SlotFactory")))
                .AsSelf()
                .As<ISlotFactory>()
                .As<BRITEVEX.Contracts.Slots.ISlotFactoryInfo>()
                .InstancePerLifetimeScope();
            // Same pattern for mini games: the named MiniGameFactory set is combined, and the
            // composite answers plain IMiniGameFactory requests once per lifetime scope.
            builder.Register(ctx =>
                    new CompositeMiniGameFactory(ctx.ResolveNamed<IEnumerable<IMiniGameFactory>>("MiniGameFactory")))
                .As<IMiniGameFactory>()
                .InstancePerLifetimeScope();
            builder.RegisterType<DefaultGameIdComparer>().As<ISlotIdComparer>().InstancePerLifetimeScope();
            builder.RegisterModule(new EmailReminderModule());
            builder.RegisterModule(new TopPanelPromoModule());
            builder.RegisterModule(new BottomPanelPromoModule());
            builder.RegisterModule(new PersonalOffersModule());
            // Only the FullOffline flag of the offline options reaches this module.
            builder.RegisterModule(new NotificationModule(_offlineModeOptions.FullOffline));
            builder.RegisterModule(new FriendScoreboardModule());
            builder.RegisterModule(new DevModule());
            builder.RegisterModule(new BonusesModule());
            builder.RegisterModule(new StoreBonusModule());
            builder.RegisterModule(new LoggingModule());
            builder.RegisterModule(new GiftAfterPurchaseModule());
            builder.RegisterModule(new PromoCodeModule());
            builder.RegisterModule(new UiConfigurationModule());
            builder.RegisterModule(new FavoritesModule());
            builder.RegisterModule(new VipBoxModule());
            builder.RegisterModule(new FaceliftModule());
            builder.RegisterModule(new DeeplinkingModule());
            builder.RegisterModule(new RenderingThirdPartyDialogModule());
            // Adds the EventBus and Social modules at this point in the sequence.
            RegisterInfraModules(builder);
            // Each event bus command is registered both as IEventBusCommand and as itself, and is
            // paired with a singleton IEventBusCommandsBinder. Binders accumulate, so a request
            // for IEnumerable<IEventBusCommandsBinder> returns all of them.
            builder.RegisterType<OpenContactSupportCommand>()
                .As<IEventBusCommand>().AsSelf();
            builder.RegisterType<OpenContactSupportCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<OpenGiftsEventBusCommand>().As<IEventBusCommand>()
                .AsSelf();
            builder.RegisterType<GiftsCommandBinder>().As<IEventBusCommandsBinder>().SingleInstance();
            builder.RegisterType<AbnormalSizeImageStreamAnalyzer>().As<IImageStreamAnalyzer>().SingleInstance();
            builder.RegisterType<WebLoaderSettings>().As<IWebLoaderSettings>();
            builder.RegisterType<WebImageLoader>().AsSelf().As<IWebImageLoader>().SingleInstance();
            // Any TimeSpan constructor argument is taken from
            // RenvatraHttpSettings.CoreHttpSettings.HttpTimeout; because the loader is a
            // singleton, the value is read once, when it is first built.
            builder.RegisterType<WebLoader>().As<IWebLoader>()
                .WithParameter((pi, ctx) => pi.ParameterType == typeof(TimeSpan),
                    (pi, ctx) => ctx.Resolve<RenvatraHttpSettings>().CoreHttpSettings.HttpTimeout)
                .SingleInstance();

            // StagesProvider and StageConfigurator are singletons; the configurator's directory
            // argument is the registration named RemoteResourcesDirectory.
            builder.RegisterType<StagesProvider>().SingleInstance();
            builder.RegisterType<StageConfigurator>().As<IStageConfigurator>().SingleInstance()
                .WithParameter(ResolvedParameter.ForNamed<Core.Storage.IDirectory>("RemoteResourcesDirectory"));
            builder.RegisterType<DynamicConfigFactory>().SingleInstance();
            builder.RegisterType<ApplicationSecureSettingsProvider>().SingleInstance();
            // Resolves a fresh key-value storage with the SettingsDirectory registration supplied
            // as its directory argument, so application settings live in that directory.
            builder.Register(ctx =>
                    new ApplicationSettingsProvider(ctx.Resolve<Core.Settings.IKeyValueStorage>(
                        ResolvedParameter.ForNamed<Core.Storage.IDirectory>("SettingsDirectory"))))
                .SingleInstance();
            // Stores under a subdirectory of SettingsDirectory named "Settings_v." followed by
            // ApplicationVersion. Each application version therefore gets its own store, and
            // values saved under another version are not read back.
            builder.Register(ctx =>
                    new ApplicationPerVersionSettingsProvider(
                        ctx.Resolve<Core.Settings.IKeyValueStorage>(
                            new TypedParameter(typeof(Core.Storage.IDirectory),
                                ctx.ResolveNamed<Core.Storage.IDirectory>("SettingsDirectory")
                                    .Subdirectory(
                                        $"Settings_v.{ctx.Resolve<IDeviceInfo>().ApplicationVersion}")))))
                .SingleInstance();
            // Per-user store: the subdirectory of GameDirectory is "Settings_" plus the session's
            // UserId, so user 42 gets Settings_42. Resolving GameSession ties this provider to the
            // Authenticated scope.
            builder.Register(ctx =>
                    new UserSettingsProvider(ctx.Resolve<Core.Settings.IKeyValueStorage>(
                        new TypedParameter(typeof(Core.Storage.IDirectory),
                            ctx.ResolveNamed<Core.Storage.IDirectory>("GameDirectory")
                                .Subdirectory(
                                    $"Settings_{ctx.Resolve<GameSession>().Session.UserId}")))))
                .AsSelf()
                .As<IUserSettingsProvider>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // Combines both keys: for user 42 the folder is "Settings_42_v." followed by the
            // application version, so each user and version pair has a separate store.
            builder.Register(ctx =>
                    new UserPerVersionSettingsProvider(
                        ctx.Resolve<Core.Settings.IKeyValueStorage>(
                            new TypedParameter(typeof(Core.Storage.IDirectory),
                                ctx.ResolveNamed<Core.Storage.IDirectory>("GameDirectory")
                                    .Subdirectory(
                                        $"Settings_{ctx.Resolve<GameSession>().Session.UserId}_v.{ctx.Resolve<IDeviceInfo>().ApplicationVersion}")))))
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GiftErrorPopups>().AsSelf();

            builder.RegisterType<MachinesCleanerSettings>().AsSelf();
            // Machine statistics get their own storage in the directory named MachinesStatistics,
            // created once per container.
            builder.Register(ctx =>
                    new MachinesStatisticsProvider(ctx.Resolve<Core.Settings.IKeyValueStorage>(
                        ResolvedParameter.ForNamed<Core.Storage.IDirectory>("MachinesStatistics"))))
                .SingleInstance();
            builder.RegisterType<MachinesStatistics>().AsSelf();

            builder.RegisterModule(new OneConnectBootstrapper());

            builder.RegisterType<HrPowerSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SnapshotInteractor>().AsSelf().As<ISnapshotInteractor>()
                .InstancePerLifetimeScope();
            builder.RegisterType<MachineGamerSettings>().AsSelf().AsImplementedInterfaces()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SlotoCardsGamerSettings>().AsSelf().AsImplementedInterfaces()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<BalanceIndicationSettings>().SingleInstance();
            builder.RegisterType<AuthenticationFacade>().InstancePerMatchingLifetimeScope("Authenticated");
            // The raw AuthenticationApi is registered only under the name AuthenticationApi and
            // receives the request conveyor named Unwired, so a plain IAuthenticationApi request
            // does not get it directly.
            builder.RegisterType<AuthenticationApi>().Named<IAuthenticationApi>("AuthenticationApi")
                .WithParameter(ResolvedParameter.ForNamed<IRequestConveyor>("Unwired"));
            // The analytics decorator takes the named instance as its inner API and is registered
            // as the default IAuthenticationApi, so unnamed IAuthenticationApi requests receive
            // the decorator wrapping it.
            builder.RegisterType<AuthenticationApiAnalyticsDecorator>()
                .WithParameter(ResolvedParameter.ForNamed<IAuthenticationApi>("AuthenticationApi"))
                .As<IAuthenticationApi>();
            RegisterLobbyApi(builder);
            builder.RegisterType<PromotionsApi>().As<IPromotionsApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<NreGameApi>().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<JsonFormatter>().As<IDtoFormatter>();
            builder.RegisterType<UiTimerUpdater>();
            builder.RegisterType<FeatureInfoVideoController>().ExternallyOwned();
            builder.RegisterType<LoadScreenPopupsController>().ExternallyOwned();
            builder.RegisterType<LoadScreenPopupsSettings>().As<ILoadScreenPopupsSettings>().InstancePerLifetimeScope();

            builder.RegisterType<ScreenLogSender>().As<IScreenLogSender>();
            builder.RegisterType<RootedInfoLogSender>().As<IRootedInfoLogSender>().SingleInstance();
            builder.RegisterType<DeviceConfigurationLogger>().As<IDeviceConfigurationLogger>().SingleInstance();

            // The event bus binder starter is one IModuleStartable for the whole container, while
            // the request-command subscriber starter is another IModuleStartable created per
            // Authenticated scope.
            builder.RegisterType<EventBusBinderStarter>().As<IModuleStartable>().SingleInstance();
            builder.RegisterType<EventBusRequestCommandSubscriberStarter>().As<IModuleStartable>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterCommand<VibrateData, UnitSerializable, VibrationPlayCommand>("Vibration", "Vibrate");
            builder.RegisterType<AssetsPermissionsConfigureSplashCommand>().As<IAssetsPermissionsConfigureSplashCommand>();
            builder.RegisterType<AssetsPermissionsSettings>().As<IAssetsPermissionsSettings>().SingleInstance();
            builder.RegisterType<SetAppCurrencyCommand>().As<ISetAppCurrencyCommand>();

            // The controllers registered from here on are ExternallyOwned, so the container does
            // not dispose them; whoever resolves them controls their lifetime.
            builder.RegisterType<TournamaniaWinMonitorController>().ExternallyOwned();
            builder.RegisterType<SessionMonitorController>().ExternallyOwned();
            builder.RegisterType<AssetsPermissionsCancellationController>().ExternallyOwned();
            builder.RegisterType<MaintenanceErrorController>().ExternallyOwned();
            builder.RegisterType<BlockedRequestController>().ExternallyOwned();

            builder.RegisterType<InitializeController>().ExternallyOwned();
            builder.RegisterType<GeneralRootControllersInitializer>().As<IRootControllersInitializer>();
            builder.RegisterType<PostInitConfigurationController>().ExternallyOwned();
            // Its IEnumerable<Type> argument is the registration named UpdateCheckController.
            builder.RegisterType<UpdateCheckController>()
                .WithParameter(ResolvedParameter.ForNamed<IEnumerable<Type>>("UpdateCheckController")).ExternallyOwned();
            // WithParameter matches by name, so the constructor parameter must be called
            // standMode. If it were renamed, Autofac would resolve it as a service, which still
            // succeeds only because RegisterStandMode registers the same OfflineModeOptions
            // instance.
            builder.RegisterType<SlotRootController>()
                .WithParameter("standMode", _offlineModeOptions)
                .ExternallyOwned();
            builder.RegisterType<SlotCompositeRootController>()
                .WithParameter("standMode", _offlineModeOptions)
                .ExternallyOwned();

            builder.RegisterType<ConfigLoader>().SingleInstance();
            // The scope factory, controller factory and runners exist once per lifetime scope but
            // are ExternallyOwned, so disposing the scope does not dispose them.
            builder.RegisterType<ScopeFactory>().As<IScopeFactory>().InstancePerLifetimeScope().ExternallyOwned();
            builder.RegisterType<ControllerFactory>().AsSelf().AsImplementedInterfaces()
                .InstancePerLifetimeScope().ExternallyOwned();
            builder.RegisterType<ControllerRunner>().AsImplementedInterfaces()
                .InstancePerLifetimeScope().ExternallyOwned();
            builder.RegisterType<ContextlessControllerRunner>().AsImplementedInterfaces()
                .InstancePerLifetimeScope().ExternallyOwned();
            builder.RegisterType<RootController>().ExternallyOwned();
            // The authenticated root controller and the deep-link router also receive the whole
            // options object under the parameter name standMode.
            builder.RegisterType<AuthenticatedRootController>()
                .WithParameter("standMode", _offlineModeOptions)
                .ExternallyOwned();
            builder.RegisterType<PostLoginRoutingStrategy>().ExternallyOwned();
            builder.RegisterType<DeepLinkToMachineRouter>().As<IPostLoginRouter>()
                .WithParameter("standMode", _offlineModeOptions)
                .ExternallyOwned();
            builder.RegisterType<LoadController>().ExternallyOwned();
            // One CanvasFactoryProvider answers ICanvasFactoryProvider and ICanvasFactoryRegister,
            // so both interfaces act on the same object.
            builder.RegisterType<CanvasFactoryProvider>().AsSelf().As<ICanvasFactoryProvider>()
                .As<ICanvasFactoryRegister>().SingleInstance();
            builder.RegisterType<CanvasInSlotPresenterManager>().As<ICanvasInSlotPresenter>()
                .As<ICanvasInSlotInitializer>()
                .SingleInstance();
            builder.RegisterType<TournamaniaPopupController>().ExternallyOwned();
            // Receives the bool FullOffline rather than the whole options object. A mismatched
            // parameter name would leave Autofac trying to resolve a bool as a service.
            builder.RegisterType<StageConfigurationController>()
                .WithParameter("isFullOffline", _offlineModeOptions.FullOffline)
                .ExternallyOwned();
            builder.RegisterType<ArenaLoadingController>().ExternallyOwned();
            builder.RegisterType<ArenaLoadingSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<MaintenanceModeController>().ExternallyOwned();
            builder.RegisterType<RemoteAssetsConfigurationController>().ExternallyOwned();

            builder.RegisterType<LobbyBannersController>().ExternallyOwned();
            builder.RegisterType<PersonalOfferPosterController>().ExternallyOwned();
            builder.RegisterType<PersonalOfferPosterBenefitBox>().ExternallyOwned();
            builder.RegisterType<TopPanelMenuController>().ExternallyOwned();
            builder.RegisterType<RestorePaymentsController>().ExternallyOwned();
            builder.RegisterType<NetworkingIndicatorController>().ExternallyOwned();
            builder.RegisterType<TopPanelTrsController>().ExternallyOwned();
            builder.RegisterType<AboutPopupController>().ExternallyOwned();
            builder.RegisterType<AcquireFriendPermissionController<InviteYourFriendsPopup, Evtero.Unit>>().ExternallyOwned();
            builder.RegisterType<InviteFriendsPopupController>().ExternallyOwned();

            builder.RegisterType<CollectAllController>().ExternallyOwned();
            builder.RegisterType<GameLaunchController>().ExternallyOwned();
            builder.RegisterType<AutoLaunchGameController>().ExternallyOwned();
            // PropertiesAutowired: after construction, Autofac also sets the public writable
            // properties whose types it can resolve.
            builder.RegisterType<BuyGoldenSpinController>().PropertiesAutowired().ExternallyOwned();
            builder.RegisterType<RateUsController>().ExternallyOwned();
            builder.RegisterType<RateUsAfterBigWinController>().ExternallyOwned();
            builder.RegisterType<RateUsStoreIntervalRequester>();
            builder.RegisterType<LobbyBannerPostersProvider>().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<CoinsPerDollarService>().As<ICoinsPerDollarService>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<RateUsSettings>().As<IRateUsSettings>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // ExternallyOwned with no lifetime: each resolve creates a new polling service that
            // Autofac does not dispose.
            builder.RegisterType<PollingService>().As<IPollingService>().ExternallyOwned();
            // Built once, on first resolve, from the push service, a key-value store in the
            // PushWithCoupons subdirectory of GameDirectory, and the game thread environment read
            // from the Game field.
            builder.Register(ctx => new PushWithCouponService(
                    ctx.Resolve<IPushService>(),
                    ctx.Resolve<Core.Settings.IKeyValueStorage>(
                        new TypedParameter(typeof(Core.Storage.IDirectory), ctx.ResolveNamed<Core.Storage.IDirectory>("GameDirectory")
                            .Subdirectory("PushWithCoupons"))),
                    Game.Platform.GameThreadEnvironment))
                .AsSelf()
                .SingleInstance();
            builder.RegisterType<UserInfoUriResolver>().As<IInAppUriResolver>();
            builder.RegisterType<GiftsPopupController>().PropertiesAutowired().ExternallyOwned();
            builder.RegisterType<GcpSettings>().AsSelf().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<FriendsAndGiftsTriggerSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterInstance(Game.NavigationStack).As<INavigationStack>();
            builder.RegisterType<SYDENOR.Common.UI.ViewContext.ViewContext>().ExternallyOwned();
            builder.RegisterType<ViewContextRegister>().As<IViewContextRegister>().As<IViewContextProvider>()
                .SingleInstance();
            builder.RegisterType<ArenaLoadJob>();
            builder.RegisterType<BenefitsUICustomizer>();
            builder.RegisterType<ExternalAppOpenService>().AsSelf()
                .SingleInstance()
                .InstancePerMatchingLifetimeScope("Authenticated");
            // Wraps the IIdService registered under the key IIdService, adding the device info and
            // the network status monitor, and exposes the result under the key
            // IdServiceWithNetworkDecorator.
            builder.RegisterDecorator<IIdService>((c, inner) =>
                    new IdServiceWithNetworkDecorator(inner, c.Resolve<IDeviceInfo>(), c.Resolve<INetworkStatusMonitor>()),
                "IIdService", "IdServiceWithNetworkDecorator")
                .SingleInstance();
            builder.RegisterType<NotificationScheduler>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<TournamaniaIconController>().ExternallyOwned();
            builder.RegisterType<SelectNewTournamentsCommand>();
            builder.RegisterType<GetTournamentsBundlesCommand>();

            builder.RegisterType<GameIconViewModelBuilder>().As<IGameIconViewModelBuilder>();
            builder.RegisterType<GameIconFactory>().As<IGameIconFactory>();
            builder.RegisterType<GamesRepository>().As<IGamesRepository>().AsSelf().ExternallyOwned();

            builder.RegisterType<GamesRepositoryCachedFactory>().As<IGamesRepositoryCachedFactory>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GameIconOverlayResolver>().As<IGameIconOverlayResolver>();
            builder.RegisterType<ArenaBannerOverlayResolver>().As<IArenaBannerOverlayResolver>();
            builder.RegisterType<GameManiaBannerOverlay>().As<IArenaBannerOverlay>();
            builder.RegisterType<MachinesCleaner>();
            // Both the directory argument and the storage argument come from named registrations:
            // RemoteResourcesDirectory and RemoteResourceStorage.
            builder.RegisterType<ObsoleteMachinesCleaner>()
                .WithParameter(ResolvedParameter.ForNamed<Core.Storage.IDirectory>("RemoteResourcesDirectory"))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceStorage<ResourceFileDescription>>("RemoteResourceStorage"));
            builder.RegisterType<ExecutionStrategies>().AsSelf().As<IExecutionStrategies>();
            builder.RegisterType<GameManiaService>().AsSelf()
                .SingleInstance()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GamesUpdatesCenter>().AsSelf()
                .SingleInstance()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<NetworkConnectionMonitor>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<UpdateAvailablePopupConfig>();
            // Stub types such as DebugDisplayStub, StatusBarPresenterStub, PidInfoProviderStub and
            // StoreReviewRequestorStub fill their interfaces here. A later registration of the
            // same interface, for example from a platform module, replaces them for single
            // resolves.
            builder.RegisterType<DebugDisplayStub>().As<SYDENOR.Common.DebugInfo.IDebugDisplay>().SingleInstance();
            builder.RegisterType<CouponService>().SingleInstance();
            builder.RegisterType<CouponSettings>().SingleInstance();
            builder.RegisterType<SessionEventAggregator>().AsSelf().As<ISessionEventAggregator>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<AuthenticationExternalDataUpdater>().SingleInstance()
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterModule(new EventStreamingModule(EarlyBootstrapper.EarlyRenvatraAnalytics.LoadingFunnel));
            builder.RegisterModule(new HttpModule());
            builder.RegisterType<TouchHook>().ExternallyOwned();
            builder.RegisterType<TouchHookBuilder>().As<ITouchHookBuilder>().ExternallyOwned();
            builder.RegisterType<RectangularTouchFilter>().ExternallyOwned();
            builder.RegisterType<ProcessedFriends>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PromotionsEventsAggregator>().SingleInstance();
            builder.RegisterType<LevelUpPopupAllower>().AsSelf().As<ILevelUpPopupAllower>()
                .SingleInstance();
            builder.RegisterType<FaceliftMainMenuConfigurator>().As<IMainMenuConfigurator>();
            // Each resolve creates a new timer, which Autofac neither shares nor tracks for
            // disposal.
            builder.RegisterType<CountDownTimer>().AsSelf().As<ICountDownTimer>().InstancePerDependency()
                .ExternallyOwned();
            builder.RegisterType<AgeVerificationController>().ExternallyOwned();
            // Here standMode receives the bool FullOffline, not the options object that other
            // registrations pass under the same parameter name.
            builder.RegisterType<AgeVerificationSettings>()
                .WithParameter("standMode", _offlineModeOptions.FullOffline)
                .SingleInstance();
            builder.RegisterModule(new BoostersModule());
            builder.RegisterModule(new UserActionsModule());
            builder.RegisterModule(new DynamicSplashModule());
            builder.RegisterModule(new DrinksOnUsModule());
            builder.RegisterModule(new LobbyBackgroundModule());
            builder.RegisterModule(new UserServiceModule());
            builder.RegisterModule(new LaunchGameModule());

            builder.RegisterType<GiftsIconController>().ExternallyOwned();
            builder.RegisterType<CashbackOnGiftIndicationComponent>().ExternallyOwned();
            builder.RegisterType<SlotoCardsIconController>().ExternallyOwned();
            builder.RegisterType<SlotoCardsBingoIconController>().ExternallyOwned();
            builder.RegisterType<Go4ItIconController>().ExternallyOwned();
            // Open generic registration: LockBottomIconController<T> can be resolved for any T
            // that satisfies its constraints.
            builder.RegisterGeneric(typeof(LockBottomIconController<>)).ExternallyOwned();
            builder.RegisterType<NewBadgeIconController>().ExternallyOwned();
            builder.RegisterType<RewardedVideosGiftIconController>().ExternallyOwned();
            // A single stub presenter; the dynamic-config handler below resolves it and pushes the
            // status bar settings into this one instance.
            builder.RegisterType<StatusBarPresenterStub>().As<IStatusBarPresenter>().SingleInstance();

            builder.RegisterType<NumberShortFormatter>().ExternallyOwned();
            builder.RegisterType<ArenaCanvasProvider>().ExternallyOwned();

            builder.RegisterType<GameScopeOwner>().SingleInstance();

            builder.RegisterType<AcquireFriendsPermissionAndUpdateCommand>().As<IEventBusCommand>().AsSelf();
            builder.RegisterType<SocialNetworkCommandBinder>().As<IEventBusCommandsBinder>()
                .SingleInstance();

            // Handler run when an IDynamicConfig component is activated, so the config values are
            // available. It picks a messaging module from the config, updates the status bar
            // presenter and the HTTP retry flag, and then adds the chosen messaging registrations
            // to the live component registry.
            builder.OnLateRegisteredComponentActivating<IDynamicConfig>(e =>
                {
                    // A separate builder collects the messaging module chosen from config, so it
                    // is added to the registry only at the end of the handler.
                    ContainerBuilder messagingBuilder = new ContainerBuilder();
                    // If messaging:enabled is false, the stub module is chosen. If it is true,
                    // messaging:use_stomp chooses between STOMP over WebSockets and plain
                    // WebSockets, so exactly one messaging module is registered.
                    if (e.Instance.Get<bool>("messaging:enabled"))
                    {
                        if (e.Instance.Get<bool>("messaging:use_stomp"))
                        {
                            messagingBuilder.RegisterModule(new RenvatraStompOverWebSocketsMessagingModule());
                        }
                        else
                        {
                            messagingBuilder.RegisterModule(new RenvatraWebSocketMessagingModule());
                        }
                    }
                    else
                    {
                        messagingBuilder.RegisterModule(new RenvatraStubMessagingModule());
                    }

                    Log.Debug(LogCategory.Application, "Update config for status bar presenter");
                    // duration is an out argument, so TryGet must assign it; whatever it assigns
                    // when the key is missing is the value UpdateConfig receives.
                    int duration;
                    e.Instance.TryGet("status_bar:show_duration_ms", out duration);
                    var hideOnClick = false;
                    e.Instance.TryGet("status_bar:hide_on_tap", out hideOnClick);
                    e.Context.Resolve<IStatusBarPresenter>().UpdateConfig(duration, hideOnClick);

                    // Copies the config flag onto the HttpServiceNetworkChangeSettings instance
                    // resolved from the activating context.
                    e.Context.Resolve<HttpServiceNetworkChangeSettings>()
                        .RetryImmediatelyOnNetworkChange =
                        e.Instance.Get<bool>("http:retry_on_network_change");

                    // Applies the chosen messaging registrations to the existing registry after
                    // the status bar and HTTP settings have been updated.
                    messagingBuilder.Update(e.Context.ComponentRegistry);
                }
            );
            
            builder.RegisterModule(new FeatureInfoVideoModule());
            builder.RegisterModule(new InAppsModule());
            
            DynamicIconConfiguration.Configure(builder);
            builder.RegisterType<TaskResultNodeManager>();
            builder.RegisterType<GamesRepositoryStorage>().SingleInstance();
            builder.RegisterType<ConnectionLostErrorHandler>().SingleInstance();
            // ObservableViewContext is created once per Authenticated scope.
            builder.RegisterType<ObservableViewContext>().As<IObservableViewContext>().InstancePerMatchingLifetimeScope("Authenticated");
            // One object per Authenticated scope serves both the mutator interface and the read
            // interface, so both act on the same machine view context.
            builder.RegisterType<ObservableMachineViewContext>()
                .As<IObservableMachineViewContextMutator>().As<IObservableMachineViewContext>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<NullShareCommunicator>().As<IShareCommunicator>();
            
            builder.RegisterModule(new LoadExtendersModule());
            builder.RegisterModule(new JourneyBonusModule());
            builder.RegisterModule(new ChoosePromoAfterPurchaseModule());

            builder.RegisterType<PidInfoProviderStub>().As<IPidInfoProvider>();
            builder.RegisterType<StoreReviewRequestorStub>().As<IStoreReviewRequestor>();
            
            builder.RegisterModule(new DashesArenaModule());
            builder.RegisterModule(new SessionsKilledModule());
            builder.RegisterModule(new ContactSupportModule());

            builder.RegisterModule(new DeleteGameModule());
            builder.RegisterModule(new TextResourcesModule());
            builder.RegisterModule(new SettingsPopupModule());
            builder.RegisterModule(new MigrationBaseModule());

            // The base registration is synchronous, so it returns an already completed task.
            return TaskUtils.CompletedTask;
        }

        /// <summary>
        /// The early crash handler's reporter is registered as the Lazy&lt;IExceptionReporter&gt;
        /// service itself, so consumers asking for that Lazy get this object instead of one Autofac
        /// would create; ExternallyOwned keeps the container from disposing it.
        /// </summary>
        private void RegisterExceptionReporter(ContainerBuilder builder)
        {
            var reporter = EarlyBootstrapper.CrashHandlerInitializer.ExceptionReporter;
            builder.RegisterInstance(reporter).As<Lazy<IExceptionReporter>>().SingleInstance().ExternallyOwned();
            builder.RegisterType<ReportBalanceDesyncExceptionCommand>();
        }

        private void RegisterInfraModules(ContainerBuilder builder)
        {
            builder.RegisterModule(new EventBusModule());
            builder.RegisterModule(new SocialModule());
        }

        /// <summary>
        /// Virtual, so a subclass can change how remote content is wired; the base version passes
        /// each module the thread context that Initialize stored for it.
        /// </summary>
        protected virtual void RegisterRemoteAssets(ContainerBuilder builder)
        {
            builder.RegisterModule(new RemoteResourcesModule(_remoteResourcesThreadWithContext));
            builder.RegisterModule(new RemoteAssetsModule(_remoteAssetsThreadWithContext));
        }

        /// <summary>
        /// Constructs RegisterViews with the builder. The object is not kept, so its construction
        /// is what adds the view registrations.
        /// </summary>
        protected virtual void RegisterViews(ContainerBuilder builder)
        {
            new RegisterViews(builder);
        }

        /// <summary>
        /// The behavior resolver and the processor are container singletons. The three behaviors
        /// have no lifetime set and are ExternallyOwned, so each resolve makes a new one that
        /// Autofac does not dispose.
        /// </summary>
        private void RegisterBehaviors(ContainerBuilder builder)
        {
            builder.RegisterType<AutofacSceneBehaviorResolver>().As<ISceneBehaviorResolver>().SingleInstance();
            builder.RegisterType<SceneBehaviorProcessor>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<TrackLandscapeBehavior>().ExternallyOwned();
            builder.RegisterType<ChangeOrientationStateBehavior>().ExternallyOwned();
            builder.RegisterType<ScaleBehavior>().ExternallyOwned();

        }

        /// <summary>
        /// These types have no lifetime set, so each resolve gets a new instance, except
        /// ConnectToSocialNetworkCommand, which is shared within a lifetime scope.
        /// </summary>
        private void RegisterCommands(ContainerBuilder builder)
        {
            builder.RegisterType<UpdateUserInfoCommand>();
            // PropertiesAutowired also fills its resolvable public writable properties after
            // construction.
            builder.RegisterType<CollectCouponCommand>().PropertiesAutowired();
            builder.RegisterType<CollectCouponFlowCommand>();
            builder.RegisterType<ProcessFirstCouponCommand>();

            builder.RegisterType<ConnectToSocialNetworkCommand>()
                .InstancePerLifetimeScope();
            builder.RegisterType<RateUsCheckCommand>().As<IRateUsCheckCommand>();
            builder.RegisterType<OpenGiftPageCommand>();
            builder.RegisterType<InviteFriendsTriggerCommand>();
            builder.RegisterType<OpenVipBoxCommand>();
            builder.RegisterType<ToggleSoundSettingsCommand>().As<IToggleSoundSettingsCommand>();
            builder.RegisterType<ToggleVibrationSettingsCommand>().As<IToggleVibrationSettingsCommand>();
            builder.RegisterType<ResourcesOnDemandLoaderCommand>().As<IResourcesOnDemandLoaderCommand>();
            builder.RegisterType<CheckAndAquirePermissionCommand>();
            builder.RegisterType<OpenDrinksOnUsCommand>();
            builder.RegisterType<DownloadUnlockedGameCommand>();
            builder.RegisterType<OpenResponsibleGamingCommand>().As<IOpenResponsibleGamingCommand>();
            builder.RegisterType<UrlParametersProvider>().As<IUrlParametersProvider>();
            builder.RegisterType<OpenMachineCommandWithNavigation>();
        }

        /// <summary>
        /// One LobbyApi per Authenticated scope covers ILobbyApi, IUpdateUserInfoApi,
        /// IPaymentServiceApi, and IGiftApi under the name IGiftApi; an unnamed IGiftApi request
        /// does not reach it through this registration.
        /// </summary>
        private void RegisterLobbyApi(ContainerBuilder builder)
        {
            builder.RegisterType<LobbyApi>()
                .As<ILobbyApi>()
                .As<IUpdateUserInfoApi>()
                .Named<IGiftApi>("IGiftApi")
                .As<IPaymentServiceApi>()
                .InstancePerMatchingLifetimeScope("Authenticated");
        }

        /// <summary>
        /// Registers each additional module in sequence order. They come after services, views,
        /// behaviors and commands, so a module that registers the same service replaces the earlier
        /// default for single resolves; an empty sequence adds nothing.
        /// </summary>
        protected virtual void RegisterAdditionalModules(ContainerBuilder builder)
        {
            foreach (var bootstrapper in AdditionalModules)
                builder.RegisterModule(bootstrapper);
        }
    }
}
