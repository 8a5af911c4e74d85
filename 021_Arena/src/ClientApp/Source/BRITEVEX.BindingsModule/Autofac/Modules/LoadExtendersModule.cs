using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Segmentation.Extenders;
using BRITEVEX.Arena.Backgrounds;
using BRITEVEX.Arena.Load.Extenders;
using BRITEVEX.Login.API.Extender;

namespace BRITEVEX.Arena.CompositionModules
{
    /// <summary>
    /// Makes the loading and update extenders resolvable from the container. Nearly all are
    /// registered under their own concrete type with no lifetime, so each resolve constructs a
    /// fresh instance. Nothing here runs them or decides their sequence; these lines only make the
    /// types available to code that resolves them by type.
    /// </summary>
    public class LoadExtendersModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // With no As call, each type is reachable only by its concrete class; asking for a
            // base type or interface will not find it. Having no lifetime call means no instance
            // is cached or shared between resolutions.
            builder.RegisterType<InitializePaymentsExtender>();
            builder.RegisterType<LoadUserInfoExtender>();
            builder.RegisterType<LoadUserScoreExtender>();
            builder.RegisterType<LoadPromotionsExtender>();
            builder.RegisterType<LoadInAppsExtender>();
            builder.RegisterType<NewsFeedLoadContentInBackgroundExtender>();
            builder.RegisterType<LimitAdTrackingExtender>();
            builder.RegisterType<ScreenInfoExtender>();
            builder.RegisterType<LogDeviceConfigurationExtender>();
            builder.RegisterType<CouponAfterInstallExtender>();
            builder.RegisterType<InitLoyaltyExtender>();
            builder.RegisterType<GetGameFeaturesExtender>();
            builder.RegisterType<LoadJobExtender>();
            builder.RegisterType<InitTrsExtender>();
            // UpdateUserInfoExtender is the one extender exposed only through an interface.
            // Resolving the concrete class fails; consumers must request IUpdateUserInfoExtender.
            builder.RegisterType<UpdateUserInfoExtender>().As<IUpdateUserInfoExtender>();
            builder.RegisterType<InitPushServiceExtender>();
            builder.RegisterType<InitAppsFlyerExtender>();
            builder.RegisterType<InitAppsFlyerOneLinkExtender>();
            builder.RegisterType<GetBonusModelExtender>();
            builder.RegisterType<CreateGameRepositoryExtender>();
            builder.RegisterType<RunRemoteResourceManagerExtender>();
            builder.RegisterType<SheduleBonusNotificationExtender>();
            builder.RegisterType<SetGameSessionDataExtender>();
            builder.RegisterType<CreateJackpotExtender>();
            builder.RegisterType<StartGameDownloadProgressReporterExtender>();
            builder.RegisterType<RunMachineCleanUpExtender>();
            builder.RegisterType<BoostersExtender>();
            builder.RegisterType<ModulesRegistratorExtender>();
            builder.RegisterType<DownloadDynamicSplashExtender>();
            builder.RegisterType<UpdateUserStatsExtender>();
            builder.RegisterType<InitializeEventStreamingExtender>();
            builder.RegisterType<InitializeCollectiblesSubscriptionExtender>();
            // The update extenders registered from here follow the same per-resolve, concrete-type
            // pattern as the load extenders above.
            builder.RegisterType<UpdateLoyaltyExtender>();
            builder.RegisterType<GetUpdatedFeaturesExtender>();
            builder.RegisterType<ModulesUpdateExtender>();
            builder.RegisterType<UpdateBonusModelExtender>();
            builder.RegisterType<SyncPushServiceExtender>();
            builder.RegisterType<UpdateRemoteRepositoryManagerExtender>();
            builder.RegisterType<UpdateGameSessionExtender>();
            builder.RegisterType<UpdateJackpotsExtender>();
            builder.RegisterType<UpdateUserStatsExtender>();
            builder.RegisterType<InitializeSlotoClubExtender>();
            builder.RegisterType<UiConfigLoaderExtender>();
            builder.RegisterType<SaveGameFeaturesExtender>();
            builder.RegisterType<GetFavoriteGamesExtender>();
            builder.RegisterType<InitializeStampCardsExtender>();
            // These asset and background loaders are registered alike: concrete type only, with a
            // new instance on every resolve.
            builder.RegisterType<ArenaRemoteAssetsExtender>();
            builder.RegisterType<RemoteAssetsLoaderExtender>();
            builder.RegisterType<PrasRemoteAssetsLoaderExtender>();
            builder.RegisterType<LobbyBackgroundLoaderExtender>();
            builder.RegisterType<UnlockFeaturesLoaderExtender>();
            builder.RegisterType<TutorialExtender>();
            builder.RegisterType<ModulesStarterExtender>();
            builder.RegisterType<RootedDeviceInfoExtender>();
            builder.RegisterType<SocialLiftExtender>();
            builder.RegisterType<TrophiesMachinesExtender>();
            builder.RegisterType<TriggerLoadingPopupsExtender>();
            builder.RegisterType<PRASGameManiaMachinesExtender>();
            builder.RegisterType<AnimatedLobbyIconExtender>();
            builder.RegisterType<SaveUserLanguageExtender>();
        }
    }
}
