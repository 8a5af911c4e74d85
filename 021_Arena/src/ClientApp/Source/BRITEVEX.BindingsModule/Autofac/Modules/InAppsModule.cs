/*
 * Registers in-app messaging pieces: providers, settings, API and manager shared per authenticated
 * session, a family of externally owned in-app controllers, per-resolve commands and composers,
 * and an event bus binder. The binder is a single instance for the whole container.
 * HandleInAppActionCommand is also published as an event bus command. Types with no lifetime call
 * are built fresh on each resolve.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Machines.InApps;
using BRITEVEX.Shared.API;
using BRITEVEX.Shared.Commands;
using BRITEVEX.Shared.Dev;
using BRITEVEX.Shared.InApp;
using BRITEVEX.Shared.InApp.Commands;
using BRITEVEX.Shared.InApp.Providers;
using BRITEVEX.Shared.InApp.Views;
using BRITEVEX.Shared.PerformanceMonitor;
using BRITEVEX.Shared.ReactiveMessages;
using BRITEVEX.Shared.UserMessages;

namespace BRITEVEX.Arena.CompositionModules
{
    public class InAppsModule : IModuleBootstrapper
    {
        public virtual void Register(ContainerBuilder builder)
        {
            // These are scoped to "Authenticated": one instance per tagged scope, unavailable
            // outside one.
            builder.RegisterType<InAppsProvider>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<InAppsImageContentProvider>().As<IInAppsContentProvider>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<InAppsSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            // Each controller is ExternallyOwned, so the container creates it but the caller
            // handles disposal.
            builder.RegisterType<InAppMessageController>().ExternallyOwned();
            builder.RegisterType<SlotInAppMessageController>().ExternallyOwned();
            builder.RegisterType<ImageInAppController>().ExternallyOwned();
            builder.RegisterType<UserInfoDetailsInAppController>().ExternallyOwned();
            builder.RegisterType<ImageInAppWithBundleController>().ExternallyOwned();
            builder.RegisterType<ShowVideoInAppController>().ExternallyOwned();
            builder.RegisterType<ShowVersionUpdateInAppController>().ExternallyOwned();
            builder.RegisterType<ShowAlbumRecompletionInAppController>().ExternallyOwned();
            builder.RegisterType<RestartAlbumInAppController>().ExternallyOwned();
            builder.RegisterType<ChooseYourPromoInAppController>().ExternallyOwned();

            // Only the IInAppApiService interface is exposed for this registration, not the
            // concrete InAppApiService.
            builder.RegisterType<InAppApiService>().As<BRITEVEX.InApp.API.Interfaces.IInAppApiService>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<InAppModelAssetConfigurator>().As<IInAppModelAssetConfigurator>();
            builder.RegisterType<InAppModelComposer>();
            builder.RegisterType<InAppManager>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<InAppUserDetailsApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SendUserInfoDetailsCommand>();
            builder.RegisterType<GetFilteredInAppsCommand>();
            builder.RegisterType<VideoInAppPerformanceEventStreamCommand>().As<BRITEVEX.InApp.API.Interfaces.IVideoInAppPerformanceEventStreamCommand>();
            builder.RegisterType<InAppExpirationMonitor>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<InAppVideoPopup>().ExternallyOwned();

            // SingleInstance makes one binder for the root container, shared across all scopes.
            // Registering it as IEventBusCommandsBinder puts it among any collection of binders.
            builder.RegisterType<InAppBinderCommand>().As<EventBus.Extensions.Commands.IEventBusCommandsBinder>().SingleInstance();
            // Being both AsSelf and IEventBusCommand, the command resolves by concrete type and
            // also appears in an IEnumerable<IEventBusCommand>, as a new instance each time.
            builder.RegisterType<HandleInAppActionCommand>().AsSelf().As<EventBus.Extensions.Commands.IEventBusCommand>();
        }
    }
}
