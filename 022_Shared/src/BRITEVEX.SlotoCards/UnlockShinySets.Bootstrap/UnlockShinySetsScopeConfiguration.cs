/*
 * Autofac registrations for the UnlockShinySets feature, split into three entry points.
 * ConfigureModule registers the module starter, the two builders, the bus binder and commands, the
 * loaders, the storage and the views. ConfigureFeatureBuilder adds the presenter, interactor and
 * messaging types. ConfigurePlayBuilder adds the play router, screen and loading types. Types
 * registered without As can only be resolved by their concrete class. Types registered without a
 * lifetime modifier give a new instance on each resolve. Those tagged with
 * InstancePerMatchingLifetimeScope("Authenticated") are shared within a scope tagged
 * Authenticated. Resolving them where no such scope encloses the request makes Autofac throw.
 */
using Autofac;
using SYDENOR.Common.View;
using BRITEVEX.SlotoCardsV2.Common.Component.MultipleItemsPresentation.Bootstrap;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap.Command;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Loader;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Common.Storage;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Interactor;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Loading.Presenter;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Builder;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Messaging.Service;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Play;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Play.Interactor;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Interactor;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.Root.Presenter;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.ScreenAnimation;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.Factory;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Component.UnlockedSets.View;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Interactor;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.Presenter;
using BRITEVEX.SlotoCardsV2.UnlockShinySets.UnlockShinySetsScreen.View;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    public static class UnlockShinySetsScopeConfiguration
    {
        public static void ConfigureModule(ContainerBuilder builder)
        {
            // One starter for the whole container, exposed only as the orchestrator's startable
            // interface.
            builder.RegisterType<UnlockShinySetsFeatureModuleStarter>()
                .As<BRITEVEX.Orchestrator.Registration.IFeatureModuleStartable>()
                .SingleInstance();
            
            // ExternallyOwned means Autofac never disposes the controller; whoever resolves it
            // owns its cleanup.
            builder.RegisterType<UnlockShinySetsController>()
                .ExternallyOwned();

            // AsSelf plus the interface lets both the concrete and the interface type resolve to
            // the same per-Authenticated-scope instance.
            builder.RegisterType<UnlockShinySetsFeatureBuilder>()
                .AsSelf()
                .As<IUnlockShinySetsFeatureBuilder>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            
            builder.RegisterType<UnlockShinySetsPlayBuilder>()
                .AsSelf()
                .As<IUnlockShinySetsPlayBuilder>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // A single binder for the container; its constructor binds both command names when it
            // is first resolved.
            builder.RegisterType<UnlockShinySetsCommandsBinder>()
                .AsSelf()
                .As<EventBus.Extensions.Commands.IEventBusCommandsBinder>()
                .SingleInstance();
            
            // No lifetime modifier is given, so each resolve builds a fresh command with its own
            // Result.
            builder.RegisterType<ShowUnlockedShinySetsEventBusCommand>()
                .AsSelf()
                .As<EventBus.Extensions.Commands.IEventBusCommand>();

            builder.RegisterType<CheckUnlockedShinySetsEventBusCommand>()
                .AsSelf()
                .As<EventBus.Extensions.Commands.IEventBusCommand>();

            builder.RegisterType<UnlockShinySetsStaticAssetsLoader>()
                .As<IUnlockShinySetsStaticAssetsLoader>();

            // The Check command reads loaded and in-progress state from this loader, so it must be
            // the one instance shared within the Authenticated scope.
            builder.RegisterType<UnlockShinySetsInfoLoader>()
                .As<IUnlockShinySetsInfoLoader>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Both storage interfaces resolve to one shared instance per Authenticated scope, so
            // what is written through one is seen through the other.
            builder.RegisterType<UnlockShinySetsStorage>()
                .As<IUnlockShinySetsStorage>()
                .As<IUnlockShinySetsLoadingStorage>()
                .InstancePerMatchingLifetimeScope("Authenticated");

            // Views are registered here, in the module configuration, not in the play builder.
            RegisterViews(builder);
        }

        /// <summary>
        /// Registers types for building the feature; none has a lifetime modifier, so each resolve
        /// creates a new instance.
        /// </summary>
        public static void ConfigureFeatureBuilder(ContainerBuilder builder)
        {
            builder.RegisterType<UnlockShinySetsFeaturePresenter>();
            
            builder.RegisterType<UnlockShinySetsFeatureInteractor>()
                .As<IUnlockShinySetsFeatureInteractor>();
            
            builder.RegisterType<UnlockShinySetsMessagingObserver>()
                .As<IUnlockShinySetMessagingObserver>();
            
            builder.RegisterType<UnlockShinySetsMessagingService>()
                .As<IUnlockShinySetsMessagingService>();
            
            builder.RegisterType<UnlockShinySetsMessageBuilder>()
                .As<IUnlockShinySetsMessageBuilder>();
        }
        
        /// <summary>
        /// Registers the play flow: router, interactor, the screen with its animation and
        /// unlocked-sets component, and the loading screen.
        /// </summary>
        public static void ConfigurePlayBuilder(ContainerBuilder builder)
        {
            // A new Overlay is built for each resolve of IOverlay.
            builder.RegisterType<SYDENOR.Common.View.Overlay>().As<IOverlay>();

            builder.RegisterType<UnlockShinySetsPlayRouter>();

            builder.RegisterType<UnlockShinySetsPlayInteractor>()
                .As<IUnlockShinySetsPlayInteractor>();

            #region Screen

            builder.RegisterType<UnlockShinySetsScreenPresenter>();

            builder.RegisterType<UnlockShinySetsScreenInteractor>()
                .As<IUnlockShinySetsScreenInteractor>();

            builder.RegisterType<UnlockShinySetsScreenAnimation>()
                .As<IUnlockShinySetsScreenAnimation>();
            
            // Adds the shared multiple-items presentation registrations to this same builder, so
            // the unlocked-sets component can resolve them.
            MultipleItemsPresentationScopeConfiguration.Register(builder);
            
            builder.RegisterType<UnlockShinySetsUnlockedSets>()
                .As<IUnlockShinySetsUnlockedSets>();

            builder.RegisterType<UnlockShinySetsItemFactory>()
                .As<IUnlockShinySetsItemFactory>();
            #endregion
            
            #region Loading

            builder.RegisterType<UnlockShinySetsLoadingPresenter>();
            
            builder.RegisterType<UnlockShinySetsLoadingInteractor>()
                .As<IUnlockShinySetsLoadingInteractor>();

            #endregion
        }

        /// <summary>
        /// Both views are ExternallyOwned, so the code that resolves them must dispose them.
        /// </summary>
        private static void RegisterViews(ContainerBuilder builder)
        {
            builder.RegisterType<UnlockShinySetsScreenPopup>().ExternallyOwned();
            builder.RegisterType<UnlockShinySetsItemView>().ExternallyOwned();
        }
    }
}
