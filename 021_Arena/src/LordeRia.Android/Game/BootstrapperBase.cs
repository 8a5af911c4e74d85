/*
 * Builds the application's Autofac dependency container at startup. Initialize stores the running
 * game and two thread contexts in fields, then Register creates one ContainerBuilder and passes it
 * through three stages: the overridable global service registrations, the view types and the
 * command types. After that it builds the container through TaskUtils.Run and publishes it on the
 * Container property. Many session-bound services are registered per lifetime scope tagged
 * "Authenticated", so they share one instance inside such a scope and can't be resolved from the
 * root container. Most controllers and views are externally owned, so the container creates them
 * but never disposes them.
 */
using System;
using System.Diagnostics;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using Autofac;
using Autofac.Core;
using Core.Http;
using Evtero;
using Evtero.Ext;
using RemoteResources;
using SYDENOR.Common;
using SYDENOR.Common.DebugInfo;
using SYDENOR.Common.Env;
using SYDENOR.Common.Network;
using SYDENOR.Common.Resources;
using SYDENOR.Common.Resources.Cache;
using SYDENOR.Common.SocialNetwork;
using SYDENOR.Common.UI;
using SYDENOR.Common.Utils;
using SYDENOR.Common.Utils.Polling;
using SYDENOR.Common.Utils.Polling.Implementation;
using BRITEVEX.Arena.Arena;
using BRITEVEX.Arena.Arena.About;
using BRITEVEX.Arena.Arena.Arena;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Friends;
using BRITEVEX.Arena.Arena.FriendsAndGifts.Gifts;
using BRITEVEX.Arena.Arena.LottoBonus;
using BRITEVEX.Arena.Arena.MegaBonus;
using BRITEVEX.Arena.Arena.Tournamania;
using BRITEVEX.Arena.BootstrapperModules;
using BRITEVEX.Arena.CompositionModules;
using BRITEVEX.Arena.Dev;
using BRITEVEX.Arena.Game;
using BRITEVEX.Arena.Init;
using BRITEVEX.Arena.Load;
using static BRITEVEX.Arena.Load.AdxService;
using BRITEVEX.Arena.Login;
using BRITEVEX.Arena.Panels;
using BRITEVEX.Arena.Payments.Controller;
using BRITEVEX.Machines;
using BRITEVEX.Shared;
using BRITEVEX.Shared.Analytics;
using BRITEVEX.Shared.Analytics.AdWords;
using BRITEVEX.Shared.Analytics.AppsFlyer;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.API.Bonus;
using BRITEVEX.Shared.API.Infra;
using BRITEVEX.Shared.API.Model.Lobby;
using BRITEVEX.Shared.API.Settings;
using BRITEVEX.Shared.Assets;
using BRITEVEX.Shared.BannerInLobby;
using BRITEVEX.Shared.Benefits;
using BRITEVEX.Shared.Common;
using BRITEVEX.Shared.Common.Model;
using BRITEVEX.Shared.Common.Views.Overlays;
using BRITEVEX.CommonViews.Overlays;
using BRITEVEX.Shared.CompositionModules;
using BRITEVEX.Shared.CouponService;
using BRITEVEX.Shared.Deeplinking;
using BRITEVEX.Shared.Friends;
using BRITEVEX.Shared.Gifts;
using BRITEVEX.Shared.Icons;
using BRITEVEX.Shared.Logging;
using BRITEVEX.Shared.Login;
using BRITEVEX.Shared.LuckySpin;
using BRITEVEX.Shared.LuckySpin.Controller;
using BRITEVEX.Shared.Machines.Cleaner;
using BRITEVEX.Shared.Machines.Logic;
using BRITEVEX.Shared.Machines.Views.GameIcon;
using BRITEVEX.Shared.Navigation.Controller;
using BRITEVEX.Shared.Notifications;
using BRITEVEX.Shared.Notifications.Controller;
using BRITEVEX.Shared.Panels;
using BRITEVEX.Shared.Payments.Controller;
using BRITEVEX.Shared.RateUs;
using BRITEVEX.Shared.RegistrationReminders;
using BRITEVEX.Shared.RegistrationReminders.Handlers;
using BRITEVEX.Shared.Settings;
using BRITEVEX.Shared.Tournamania;
using SyncPclStorage;
using Task = System.Threading.Tasks.Task;
using CacheManager = Core.Cache.CacheManager;

namespace BRITEVEX.Arena
{
	/// <summary>
	/// Abstract base for the startup registration step. Subclasses can override
	/// RegisterGlobalServices to add or replace registrations, and the Game field gives those
	/// overrides access to the running game.
	/// </summary>
	public abstract class BootstrapperBase
	{
		private static readonly XLog.Logger Log = XLog.LogManager.Default.GetLogger("BootstrapperBase");
		/// <summary>
		/// Set by Initialize before any registration runs. RegisterGlobalServices reads its
		/// platform, resource manager, navigator, screen settings and navigation stack, so it must
		/// not be null when Register starts.
		/// </summary>
		protected RenvatraGame Game;

		/// <summary>
		/// Handed to RemoteResourcesModule during RegisterGlobalServices, so it has to be assigned
		/// before Register is awaited.
		/// </summary>
		private ThreadWithContext _remoteResourcesThreadWithContext;
		private ThreadWithContext _remoteAssetsThreadWithContext;

		/// <summary>
		/// Stays null until Register has finished building the container. Code that reads it while
		/// Initialize is still pending gets null.
		/// </summary>
		public IContainer Container { get; set; }

		/// <summary>
		/// The three assignments must come before Register. RegisterGlobalServices reads Game and
		/// both thread contexts while it builds the registrations, and would see nulls otherwise.
		/// </summary>
		public async Task Initialize(RenvatraGame game, ThreadWithContext remoteResourcesThreadWithContext, ThreadWithContext remoteAssetsThreadWithContext)
		{
			Game = game;
			_remoteResourcesThreadWithContext = remoteResourcesThreadWithContext;
			_remoteAssetsThreadWithContext = remoteAssetsThreadWithContext;
			await Register();
		}

		/// <summary>
		/// Virtual, so a subclass can add registrations to the same builder, which is built only
		/// after this method, RegisterViews and RegisterCommands have all run. Later registrations
		/// of the same service win in Autofac, so an override that calls base first can replace
		/// defaults.
		/// </summary>
		protected virtual Task RegisterGlobalServices(ContainerBuilder builder)
		{
		    // One game instance is exposed under three service types, so resolving any of them
		    // yields the same object. ExternallyOwned keeps Autofac from disposing the game when
		    // the container is disposed.
		    builder.RegisterInstance(Game).As<RenvatraGame>().As<Evtero.Game>().As<SlotsGame>().SingleInstance().ExternallyOwned();
            builder.RegisterInstance(Game.Platform.GameThreadEnvironment).As<IThreadEnvironment>().SingleInstance().ExternallyOwned();
            // These instances are not marked ExternallyOwned, so Autofac disposes any disposable
            // one among them when the container itself is disposed.
            builder.RegisterInstance(Game.ResourceManager);
            builder.RegisterInstance(Game.Navigator);
            builder.RegisterInstance(Game.ScreenController);
            builder.RegisterInstance(Game.EventAggregator);

            // Unnamed HttpClient: every resolution asks the shared HttpClientFactory for a new
            // client.
            builder.Register(c => c.Resolve<HttpClientFactory>().Create()).InstancePerDependency();
            // Named variant used by HttpService. A tracing handler is inserted only when a
            // debugger is attached at the moment of resolution; otherwise it is identical to the
            // unnamed client.
            builder.Register(c => {
                var factory = c.Resolve<HttpClientFactory>();
                return Debugger.IsAttached ? factory.Create(new TracingHttpClientHandler()) : factory.Create();
            }).Named<HttpClient>("WithDebugTraceHandler").InstancePerDependency();
			
            // Instances tagged "Authenticated" live as long as the matching lifetime scope.
            // Resolving them from a scope without that tag in its ancestry fails, so session code
            // has to run inside such a scope.
            builder.RegisterType<SessionEventAggregator>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GameSession>().AsSelf().As<BRITEVEX.Contracts.Session.IGameSession>().InstancePerMatchingLifetimeScope("Authenticated");

            // CacheManager expects a Core.Storage directory, so the named "ImageCacheDirectory"
            // IDirectory is adapted by taking its Path and wrapping it in a FileSystemDirectory.
            // The singleton means this adaptation happens once.
            builder.RegisterType<CacheManager>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(Core.Storage.IDirectory), (pi, c) => new Core.Storage.FileSystemDirectory(c.ResolveNamed<IDirectory>("ImageCacheDirectory").Path))
                .SingleInstance();
            // With no lifetime given, this is instance per dependency. Later registrations resolve
            // it with a specific IDirectory parameter, so each consumer gets its own storage over
            // its own folder.
            builder.RegisterType<FilePerKeyValueStorage>().As<IKeyValueStorage>();
            builder.RegisterType<SceneFactory>().SingleInstance();

            builder.RegisterType<UIFactory>().InstancePerLifetimeScope();
            builder.RegisterType<RemoteUIFactory>().InstancePerLifetimeScope();
            builder.RegisterType<BRITEVEX.AutofacExtensions.AutofacUiControlResolver>().As<ContentSystem.Scenes.IUiControlResolver>().InstancePerLifetimeScope();
            builder.RegisterType<UiControlSceneMetadataResolver>().As<ContentSystem.Scenes.IUiControlSceneMetadataResolver>().SingleInstance();

            builder.RegisterType<SpinnerOverlayFactory>().As<IOverlayFactory>().SingleInstance();
            builder.RegisterType<InvisibleOverlayFactory>().AsSelf().SingleInstance();
            builder.RegisterType<SpinnerOverlayWithTextFactory>().AsSelf().SingleInstance();

            
            // Both directories resolve to "RemoteResourcesDirectory" unless
            // RemoteResourcesMode.IsOverride is true. In that case the second one comes from
            // "RemoteResourcesOverrideDirectory". No lifetime is set, so the mode is read again on
            // every resolution.
            builder.Register(ctx => {
                var remoteResourcesDirectory = ctx.ResolveNamed<IDirectory>("RemoteResourcesDirectory");
                var remoteResourcesOverrideDirectory = RemoteResourcesMode.IsOverride ? ctx.ResolveNamed<IDirectory>("RemoteResourcesOverrideDirectory") : ctx.ResolveNamed<IDirectory>("RemoteResourcesDirectory");
                return new GameContentProvider(ctx.Resolve<Evtero.Game>(), remoteResourcesDirectory, remoteResourcesOverrideDirectory);
            }).As<IGameContentProvider>();
            // The game's own content provider backs the content-system interface. ExternallyOwned
            // leaves its disposal to the game.
            builder.RegisterInstance(Game.ContentProvider).As<ContentSystem.IContentProvider>().ExternallyOwned();
            builder.RegisterType<ContentBuilder>().As<ContentSystem.IContentBuilder>().InstancePerDependency();
            builder.RegisterType<BRITEVEX.Machines.Load.GameContentHierarchyBuilder>().AsSelf();
            // A second GameContentProvider type under the Machines.Load namespace, registered as
            // itself. It uses the same directory choice as the factory above, but wraps each
            // IDirectory path in a Core.Storage.FileSystemDirectory.
            builder.Register(ctx => new BRITEVEX.Machines.Load.GameContentProvider(ctx.Resolve<Evtero.Game>(),
                ctx.Resolve<BRITEVEX.Machines.Load.GameContentHierarchyBuilder>(),
                new Core.Storage.FileSystemDirectory(ctx.ResolveNamed<IDirectory>("RemoteResourcesDirectory").Path),
                new Core.Storage.FileSystemDirectory(ctx.ResolveNamed<IDirectory>(RemoteResourcesMode.IsOverride ? "RemoteResourcesOverrideDirectory" : "RemoteResourcesDirectory").Path)));
            // The factory is a singleton whose storage is built over the named
            // "GameIconsSettingsDirectory". Any IKeyValueStorage constructor parameter is replaced
            // by that storage instead of the default resolution.
            builder.RegisterType<GameIconProviderFactory>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(IKeyValueStorage),
                    (pi, c) => c.Resolve<IKeyValueStorage>(ResolvedParameter.ForNamed<IDirectory>("GameIconsSettingsDirectory")))
                .SingleInstance();
            // Registered as instance per dependency, so GetProvider is called on the singleton
            // factory for every resolution. ExternallyOwned keeps the container from disposing
            // what it returns.
            builder.Register(ctx => ctx.Resolve<GameIconProviderFactory>().GetProvider()).ExternallyOwned();

            //commands
            builder.RegisterType<CommandFactory>().AsSelf().As<ICommandFactory>().InstancePerLifetimeScope();

            builder.RegisterType<SocialNetworkUnauthorizedHandler>().SingleInstance();
            builder.RegisterType<FacebookSocialNetwork>().AsSelf().As<ISocialNetwork>().SingleInstance();

            // Shares one instance per authenticated scope, so login and logout state held by the
            // facade ends with that scope.
            builder.RegisterType<AuthenticationFacade>().AsSelf().As<AuthenticationFacade>().InstancePerMatchingLifetimeScope("Authenticated");
            
			// Modules
			builder.RegisterModule<RegistrationRemindersModule>();
            builder.RegisterModule<SessionTrackingModule>();
            builder.RegisterModule(new LoyaltyTrsModule());
            builder.RegisterModule(new GiftsModule());
            builder.RegisterModule(new PiggyBankModule());
            builder.RegisterModule<MachinesCompositionModule>();
            builder.RegisterModule(new EmailReminderModule());
            builder.RegisterModule<PromoModule>();
            builder.RegisterModule(new PersonalOffersModule());
			// The remote resources and remote assets modules each receive the thread context given
			// to Initialize, which is why those fields are set before registration begins.
			builder.RegisterModule(new RemoteResourcesModule(_remoteResourcesThreadWithContext));
			builder.RegisterModule(new RemoteAssetsModule(_remoteAssetsThreadWithContext));
            BRITEVEX.AutofacExtensions.AutofacExtensions.RegisterModule(builder, new BRITEVEX.Shared.VipBox.VipBoxModule());
            BRITEVEX.AutofacExtensions.AutofacExtensions.RegisterModule(builder, new EventBusModule());
            // The handler runs when an IDynamicConfig instance is activated. When the
            // "messaging:enabled" flag reads false, it registers the stub messaging module into a
            // fresh builder. Update then merges that builder into the live component registry.
            // When the flag is true, the builder is empty and the registry gains nothing.
            BRITEVEX.AutofacExtensions.AutofacExtensions.OnLateRegisteredComponentActivating<DynamicConfig.IDynamicConfig>(builder, e =>
            {
                var messagingBuilder = new ContainerBuilder();
                if (!e.Instance.Get<bool>("messaging:enabled"))
                    BRITEVEX.AutofacExtensions.AutofacExtensions.RegisterModule(messagingBuilder, new RenvatraStubMessagingModule());
                messagingBuilder.Update(e.Context.ComponentRegistry);
            });

			builder.RegisterType<BalanceUpdater>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<ApiCommunication.API.ApiRequestManager>().As<ApiCommunication.API.IApiRequestManager>().InstancePerLifetimeScope();
			// Each authenticated scope gets one conveyor over the scope's request manager,
			// configured with a single step, a RepeatRequestConveyorStep.
			builder.Register(c => new ApiCommunication.API.Infra.Conveyor.RequestConveyor(c.Resolve<ApiCommunication.API.IApiRequestManager>()) { Steps = new ApiCommunication.API.Infra.Conveyor.IRequestConveyorStep[] { new ApiCommunication.API.Infra.Conveyor.RepeatRequestConveyorStep() } }).As<ApiCommunication.API.Infra.Conveyor.IRequestConveyor>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<BRITEVEX.Shared.API.UserInfo.Level.LevelServiceApi>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<BRITEVEX.Shared.API.UserInfo.UserScore.UserScoreServiceApi>().InstancePerMatchingLifetimeScope("Authenticated");
			// Exposed under four service types. Within one authenticated scope, any of them
			// resolves to the same UserInfoService instance, so updates made through one interface
			// are visible through the others.
			builder.RegisterType<BRITEVEX.Shared.API.UserInfo.UserInfoService>().AsSelf().As<BRITEVEX.Contracts.UserInfo.IUserInfoService>().As<BRITEVEX.Contracts.UserInfo.IUserInfoProvider>().As<BRITEVEX.Contracts.UserInfo.IUserInfoUpdater>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<BRITEVEX.Machines.LevelUp.LevelUpPopupAllower>().AsSelf().As<BRITEVEX.Machines.LevelUp.ILevelUpPopupAllower>().SingleInstance();
			// Created per resolution and never disposed by the container; whoever resolves it owns
			// its lifetime.
			builder.RegisterType<BRITEVEX.Arena.Panels.TopPanelParts.Experience.TopPanelExperienceController>().ExternallyOwned();
			
			builder.RegisterType<WebImageLoader>().SingleInstance();
			builder.RegisterInstance(Game.ScreenSettings).AsSelf().As<SYDENOR.Common.Screen.IScreenSettings>();
			builder.RegisterType<AbnormalSizeImageStreamAnalyzer>().As<IImageStreamAnalyzer>().SingleInstance();
			builder.RegisterType<EventStreamAbnormalImageSizeEventProvider>().As<SYDENOR.Common.EventStreaming.IEventStreamAbnormalImageSizeEventProvider>().SingleInstance();
			builder.RegisterType<BRITEVEX.Shared.Loader.WebLoaderSettings>().As<IWebLoaderSettings>();
			
			builder.RegisterType<StageConfigurator>().SingleInstance();
			builder.RegisterType<ProxyConfigurator>().SingleInstance();
			
			// Application-wide settings live in storage over the named "SettingsDirectory" and are
			// shared by the whole container.
			builder.Register(ctx => new ApplicationSettingsProvider(ctx.Resolve<IKeyValueStorage>(
			    ResolvedParameter.ForNamed<IDirectory>("SettingsDirectory")))).SingleInstance();
            // The per-user folder name is built from the session's user id. For user id 42 the
            // storage sits in GameDirectory/Settings_42. This resolves GameSession, so it only
            // works inside an "Authenticated" scope.
            builder.Register(ctx => new UserSettingsProvider(
				ctx.Resolve<IKeyValueStorage>(
                    new TypedParameter(
						typeof(IDirectory),
						ctx.ResolveNamed<IDirectory>("GameDirectory").Subdirectory("Settings_" + ctx.Resolve<GameSession>().Session.UserId))))).InstancePerMatchingLifetimeScope("Authenticated");
            // Adds the application version to the per-user folder name. User 42 on version 1.2.0
            // gives GameDirectory/Settings_42_v.1.2.0, so these settings start empty after each
            // version change.
            builder.Register(ctx => new UserPerVersionSettingsProvider(
				ctx.Resolve<IKeyValueStorage>(
                    new TypedParameter(
						typeof(IDirectory),
						ctx.ResolveNamed<IDirectory>("GameDirectory").Subdirectory("Settings_" + ctx.Resolve<GameSession>().Session.UserId + "_v." + ctx.Resolve<IDeviceInfo>().ApplicationVersion))))).InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<MachinesCleanerSettings>();
            // Machine statistics get their own singleton storage over the named
            // "MachinesStatistics" directory.
            builder.Register(ctx => new MachinesStatisticsProvider(ctx.Resolve<IKeyValueStorage>(ResolvedParameter.ForNamed<IDirectory>("MachinesStatistics")))).SingleInstance();
            builder.RegisterType<MachinesStatistics>();
            builder.RegisterType<AppSettings>().AsSelf().As<BRITEVEX.Contracts.Settings.IAppSettings>().SingleInstance();
            builder.RegisterType<SocialNetworkSettings>().SingleInstance();
            builder.RegisterType<GamerSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            // The preprocessor and exception handler are bound to the authenticated scope, so they
            // exist only while a session scope is alive.
            builder.RegisterType<AutoLoginPreprocessor>().As<IRequestPreprocessor>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SessionLostExceptionHandler>().As<IExceptionProcessor>().InstancePerMatchingLifetimeScope("Authenticated");
            // Authentication calls use the request manager registered under NetworkModule.Unwired,
            // not the default one. They therefore bypass the header-adding configurator set up
            // further down.
            builder.RegisterType<AuthenticationApi>().WithParameter(ResolvedParameter.ForNamed<ApiRequestManager>(NetworkModule.Unwired)).InstancePerMatchingLifetimeScope("Authenticated");
            
            builder.RegisterType<LobbyRawApi>().WithParameter(ResolvedParameter.ForNamed<ApiRequestManager>(NetworkModule.Unwired));
            // PropertiesAutowired makes Autofac also fill settable properties from the container
            // after construction, besides constructor arguments.
            builder.RegisterType<LobbyApi>().AsSelf().AsImplementedInterfaces().InstancePerMatchingLifetimeScope("Authenticated").PropertiesAutowired();
            builder.RegisterType<GameApi>().InstancePerMatchingLifetimeScope("Authenticated").PropertiesAutowired();
            builder.RegisterType<BonusApi>().AsSelf().AsImplementedInterfaces().InstancePerMatchingLifetimeScope("Authenticated").PropertiesAutowired();
            builder.RegisterType<NreGameApi>().InstancePerMatchingLifetimeScope("Authenticated").PropertiesAutowired();
            builder.RegisterType<BRITEVEX.Shared.ApiCommunication.HeaderParametersConfigurator>();
            builder.RegisterType<BRITEVEX.Shared.ApiCommunication.CdnHeaderParametersGuard>().As<BRITEVEX.Shared.ApiCommunication.IHeaderParametersGuard>();
            // Named Unwired registration, built with ordinary constructor resolution, one per
            // lifetime scope.
            builder.RegisterType<ApiRequestManager>().InstancePerLifetimeScope().Named<ApiRequestManager>(NetworkModule.Unwired);
            // The default ApiRequestManager gets its IHttpClientConfigurator wrapped. The inner
            // configurator, the CacheControl one registered below, is passed to a
            // HeaderParametersHttpClientConfigurator together with the header configurator and the
            // CDN guard. Requests made through it therefore get header parameters that Unwired
            // requests do not.
            builder.RegisterType<ApiRequestManager>()
                .WithParameter((pi, c) => pi.ParameterType == typeof(ApiCommunication.API.Infra.IHttpClientConfigurator),
                    (pi, c) => new BRITEVEX.Shared.ApiCommunication.HeaderParametersHttpClientConfigurator(c.Resolve<ApiCommunication.API.Infra.IHttpClientConfigurator>(), c.Resolve<BRITEVEX.Shared.ApiCommunication.HeaderParametersConfigurator>(), c.Resolve<BRITEVEX.Shared.ApiCommunication.IHeaderParametersGuard>()))
                .InstancePerLifetimeScope();
            builder.RegisterType<UriResolver>().As<UriResolver>().SingleInstance();
            // The server path is read from dynamic config once, when the singleton is first
            // resolved. Later config changes don't reach this resolver.
            builder.Register(c => new ApiCommunication.API.Infra.UriResolver(c.Resolve<DynamicConfig.IDynamicConfig>().Get<string>("stage_data:vs_server_path"))).AsSelf().As<ApiCommunication.Network.IApiUriResolver>().SingleInstance();
            builder.RegisterType<ApiCommunication.Logger.DefaultApiLogger>().As<ApiCommunication.Logger.IApiLogger>().SingleInstance();
            builder.RegisterType<ApiCommunication.API.Infra.CacheControlHttpClientConfigurator>().As<ApiCommunication.API.Infra.IHttpClientConfigurator>().SingleInstance();

		    // HttpService receives a factory delegate for the named "WithDebugTraceHandler"
		    // client. Each invocation of the delegate yields a fresh client, because that
		    // registration is instance per dependency.
		    builder.RegisterType<HttpService>().WithParameter(ResolvedParameter.ForNamed<Func<HttpClient>>("WithDebugTraceHandler")).InstancePerDependency();
            // One throttler shared by the whole container, created in sequential mode with a limit
            // of 1.
            builder.Register(c => new HttpThrottler(HttpServiceMode.SequencialRequests, 1)).SingleInstance();
            builder.RegisterType<JsonFormatter>().As<IDtoFormatter>();
            
            builder.RegisterType<SettingsApi>();

            // Controllers are created per resolution and marked ExternallyOwned. The code that
            // resolves a controller has to dispose it, because disposing the scope won't.
            builder.RegisterType<ArenaController>().ExternallyOwned().PropertiesAutowired();
			builder.RegisterType<LoginController>().ExternallyOwned();
			builder.RegisterType<InitializeController>().ExternallyOwned();
			builder.RegisterType<PostInitConfigurationController>().ExternallyOwned();
            builder.RegisterType<MachineGameController>().ExternallyOwned();
            builder.RegisterType<ControllerFactory>().AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope().ExternallyOwned();
			builder.RegisterType<RootController>().ExternallyOwned();
			builder.RegisterType<LoadController>().ExternallyOwned();
			
			builder.RegisterType<TopPanelController>().ExternallyOwned().PropertiesAutowired();

			builder.RegisterType<BottomPanelController>().ExternallyOwned();
			
            builder.RegisterType<BonusController>().ExternallyOwned();
            builder.RegisterType<TournamaniaPopupController>().ExternallyOwned();
			builder.RegisterType<StageConfigurationController>().ExternallyOwned();
			builder.RegisterType<ArenaLoadingController>().ExternallyOwned();
		    builder.RegisterType<ArenaLoadingScreenController>().ExternallyOwned();
            builder.RegisterType<ClassicRoomLoadingScreenController>().ExternallyOwned();
            builder.RegisterType<MegaBonusController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<LottoBonusController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<SocialNetworkLoginController>().ExternallyOwned();
            builder.RegisterType<MaintenanceModeController>().ExternallyOwned();
            builder.RegisterType<PushWithCouponController>().ExternallyOwned();
            builder.RegisterType<RemoteAssetsConfigurationController>().ExternallyOwned();
            builder.RegisterType<UserBonusController>().ExternallyOwned();
            builder.RegisterType<SettingsPopupController>().ExternallyOwned();
            builder.RegisterType<AboutPopupController>().ExternallyOwned();
		    builder.RegisterType<FriendsPopupController>().ExternallyOwned();
		    // Open generic registration: any closed AquireFriendPermissionController<,> requested
		    // is built from it.
		    builder.RegisterGeneric(typeof(AquireFriendPermissionController<,>)).ExternallyOwned();
		    builder.RegisterType<InviteFriendsPopupController>().ExternallyOwned();
            builder.RegisterType<CollectAllController>().ExternallyOwned();
            // The popup gets storage over "SettingsDirectory" for its IKeyValueStorage parameter.
            // It also gets the named "RemoteAssetsDirectory" for its IDirectory parameter.
            builder.RegisterType<ServicePopupController>().ExternallyOwned()
                .WithParameter((pi, ctx) => pi.ParameterType == typeof(IKeyValueStorage),
                    (pi, ctx) => ctx.Resolve<IKeyValueStorage>(ResolvedParameter.ForNamed<IDirectory>("SettingsDirectory")))
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteAssetsDirectory"));
            builder.RegisterType<GameLaunchController>().ExternallyOwned();
            builder.RegisterType<PaymentPageController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<BuyCoinsController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<BuyBoostersController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<BuyMachineUnlockController>().ExternallyOwned().PropertiesAutowired();
            
            builder.RegisterType<BuyBreakPiggyBankFromPanelController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<InAppMessageController>().ExternallyOwned();
            builder.RegisterType<BuyRespinMegaBonusController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<BuyReplayBonusController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<BuyLuckySpinController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<DeeplinkingController>().ExternallyOwned();
            builder.RegisterType<RateUsController>().ExternallyOwned();

            // Registered only under their implemented interfaces, so they can't be resolved by
            // their concrete types.
            builder.RegisterType<OpenDetailsRegistrationInfoPopupHandler>()
                .AsImplementedInterfaces();
            builder.RegisterType<ConnectRegistrationInfoPopupHandler>()
                .AsImplementedInterfaces();

			// and settings
		    builder.RegisterType<WelcomeScreenSettings>().InstancePerMatchingLifetimeScope("Authenticated");
		    builder.RegisterType<LobbyBannerSettings>().InstancePerMatchingLifetimeScope("Authenticated");
		    builder.RegisterType<LobbyBannerFactory>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<TournamaniaPopupBehavior>().InstancePerMatchingLifetimeScope("Authenticated");
			builder.RegisterType<LottoBonusSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<RateUsSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            builder.RegisterType<PollingService>().As<IPollingService>();
            builder.RegisterType<AppsFlyerSettings>().SingleInstance();
            
            builder.RegisterType<AdWordsTracker>().AsSelf().SingleInstance();
			builder.RegisterType<AdWordsTrackerSettings>();
			
			// Push coupons are persisted in storage over GameDirectory/PushWithCoupons. The
			// singleton means every consumer shares one service and one storage.
			builder.Register(ctx =>
			{
			    var pushesStorage = new PushWithCouponService(ctx.Resolve<IGalmeriaService>(), 
                                                              ctx.Resolve<IKeyValueStorage>(new TypedParameter(typeof (IDirectory), ctx.ResolveNamed<IDirectory>("GameDirectory").Subdirectory("PushWithCoupons"))));
				return pushesStorage;
			}).AsSelf().SingleInstance();

            builder.RegisterType<RenvatraAnalytics>().InstancePerMatchingLifetimeScope("Authenticated");
            // Autofac starts components registered as IStartable when the container is built. This
            // scheduler is therefore started during Build, and as a singleton it is the same
            // instance later resolved as itself.
            builder.RegisterType<LocalNotificationsScheduler>().As<IStartable>().AsSelf().SingleInstance();
            
            builder.RegisterType<Session>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<Root>().SingleInstance();

            // ITournamaniaService is registered through RegisterBasedOnFeature for
            // GameFeature.Tournamania, with TournamaniaService and TournamaniaServiceStub as the
            // two candidates, one per authenticated scope.
            builder.RegisterBasedOnFeature<ITournamaniaService, TournamaniaService, TournamaniaServiceStub>(GameFeature.Tournamania).InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GiftsPopupController>().ExternallyOwned().PropertiesAutowired();
            builder.RegisterType<FriendsAndGiftsTriggerSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterInstance(Game.NavigationStack).AsSelf().As<SYDENOR.Common.Navigation.INavigationStack>();
            builder.RegisterType<SYDENOR.Common.UI.ViewContext.ViewContext>().ExternallyOwned();
            builder.RegisterType<ArenaLoadJob>();
            builder.RegisterType<BenefitsUICustomizer>();
            builder.RegisterType<ExternalAppOpenService>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<GameIconViewModelBuilder>();
            builder.RegisterType<GameIconFactory>().ExternallyOwned();
            builder.RegisterType<GamesRepository>().ExternallyOwned();
            builder.RegisterType<MachinesCleaner>();
            builder.RegisterType<ExecutionStrategies>().AsSelf().As<IExecutionStrategies>();
            builder.RegisterType<NetworkConnectionMonitor>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<DebugDisplayStub>().As<IDebugDisplay>().SingleInstance();
            builder.RegisterType<HttpClientFactory>().SingleInstance();
            // GetOwnedContentManager("DebugFont") runs here, once, while the registrations are
            // being built. Every DebugConsoleComponent later created receives that same owned
            // content manager and the font file name.
            builder.RegisterType<DebugConsoleComponent>()
                .WithParameter(new TypedParameter(typeof(OwnedResource<Evtero.Content.IHierarchicContentManager>), Game.ResourceManager.GetOwnedContentManager("DebugFont")))
           		.WithParameter(new TypedParameter(typeof(string), "WhiteBlackDebugFont.fnt"));

            builder.RegisterType<DeeplinkingService>().SingleInstance();
            builder.RegisterType<CouponService>().SingleInstance();
            builder.RegisterType<CouponSettings>().SingleInstance();
            builder.RegisterModule(new EventStreamingModule());
            builder.RegisterType<TouchHook>().ExternallyOwned();
            builder.RegisterType<TouchHookLazy>().ExternallyOwned();
            builder.RegisterModule(new BoostersModule());
			// Nothing above awaits, so a completed task is returned. The Task signature lets an
			// override do asynchronous work before registration ends.
			return TaskUtils.CompletedTask;
		}

        private void RegisterViews(ContainerBuilder builder)
        {
            // Every type in ViewTypes.ViewTypesArray is registered as itself, per dependency, and
            // left for its owner to dispose.
            builder
                .RegisterTypes(ViewTypes.ViewTypesArray)
                .ExternallyOwned();
        }

		/// <summary>
		/// Commands get a new instance per resolution by default. ConnectToFacebookCommand is the
		/// exception: it is shared within a lifetime scope.
		/// </summary>
		private void RegisterCommands(ContainerBuilder builder)
		{
			builder.RegisterType<UpdateUserInfoCommand>();
			builder.RegisterType<CollectCouponCommand>().PropertiesAutowired();
			builder.RegisterType<CollectCouponFlowCommand>();
            builder.RegisterType<ProcessFirstCouponCommand>();
			builder.RegisterType<ConnectToFacebookCommand>().InstancePerLifetimeScope();
            builder.RegisterType<OpenGiftPageCommand>();
			builder.RegisterType<ProcessDeeplinksCommand>();
		    builder.RegisterType<OpenPaymentPageCommand>();
		    builder.RegisterType<InviteFriendsTriggerCommand>();
		    builder.RegisterType<OpenLuckySpinCommand>();
            // The package command gets the named remote assets directory and the named
            // "RemoteAssetsVerifier" for its matching constructor parameters.
            builder.RegisterType<RequestPackageCommand>()
                .WithParameter(ResolvedParameter.ForNamed<IDirectory>("RemoteAssetsDirectory"))
                .WithParameter(ResolvedParameter.ForNamed<IRemoteResourceVerifier>("RemoteAssetsVerifier"));
			builder.RegisterType<RegistrationReminderCommand>();
            builder.RegisterType<HandleWelcomeScreenCommand>();
		}

	    /// <summary>
	    /// Order matters: all registrations must be on the builder before Build, and an Autofac
	    /// builder can be built only once.
	    /// </summary>
	    private async Task Register()
	    {
	        var builder = new ContainerBuilder();

	        LogCategoryExtension.Trace(Log, LogCategory.Application | LogCategory.Init, "Registering services...");
	        // Awaited because overrides may complete asynchronously. Views and commands are added
	        // only after the global services are registered.
	        await RegisterGlobalServices(builder);
	        
	        LogCategoryExtension.Trace(Log, LogCategory.Application | LogCategory.Init, "Registering views...");
            RegisterViews(builder);
	        RegisterCommands(builder);
	       
	        LogCategoryExtension.Trace(Log, LogCategory.Application | LogCategory.Init, "Building container...");

	        // Building runs through TaskUtils.Run with no cancellation. IStartable components
	        // start during this call, and Container is assigned only after the build completes.
	        Container = await TaskUtils.Run(() => builder.Build(), CancellationToken.None);

	        Log.Info("Container constructed!");
	    }
	}
}
