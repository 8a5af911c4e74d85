/*
 * Registers the collectibles feature's types in the Autofac container. Settings, URL resolvers,
 * the flow lock and the command binder are single instances. Services, APIs and the model builder
 * live once per "Authenticated" lifetime scope. Views, controllers and several builders are
 * ExternallyOwned, so the container does not dispose them. The collectibles and Ace games services
 * pass IsFeatureOn to RegisterBasedOnCondition together with a real type and a stub type.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Contracts.Session;
using BRITEVEX.EventBusExtensions.RequestCommands;
using SM.Segmentation.API;
using BRITEVEX.Shared.Collectibles.Command;
using BRITEVEX.Shared.Collectibles.Controller;
using BRITEVEX.Shared.Collectibles.Model;
using BRITEVEX.Shared.Collectibles.Service;
using BRITEVEX.Shared.Collectibles.Settings;
using BRITEVEX.Shared.Collectibles.UI.Card;
using BRITEVEX.Shared.Collectibles.ViewModel;
using BRITEVEX.Shared.Contracts;
using BRITEVEX.SlotoCards.API.API;
using BRITEVEX.SlotoCards.API.Commands;
using BRITEVEX.SlotoCards.API.Model;
using BRITEVEX.SlotoCards.API.Service;

namespace BRITEVEX.Shared.Collectibles {
    public class CollectiblesModule : IModuleBootstrapper {
        public void Register(ContainerBuilder builder) {
            builder.RegisterType<CollectiblesSettings>().SingleInstance();
            builder.RegisterType<CollectiblesDuplicatesSendController>().ExternallyOwned();
            builder.RegisterType<CollectiblesAceCardNotificationController>().ExternallyOwned();
            builder.RegisterType<SmallCardView<CardCheckViewModel>>().ExternallyOwned();
            builder.RegisterType<SmallCardView<CardViewModel>>().ExternallyOwned();
            // InstancePerMatchingLifetimeScope shares one instance within a scope tagged
            // "Authenticated". Autofac fails to resolve the type outside such a scope.
            builder.RegisterType<CollectiblesModelBuilder>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SlotoCardsUrlResolver>().SingleInstance();
            builder
                .RegisterBasedOnCondition<BRITEVEX.SlotoCards.API.Service.ICollectiblesService, CollectiblesService, CollectiblesServiceStub>(IsFeatureOn)
                .InstancePerMatchingLifetimeScope("Authenticated");

            builder
                .RegisterBasedOnCondition<IAceGamesService, AceGamesService, AceGamesServiceStub>(IsFeatureOn)
                .ExternallyOwned();

            builder.RegisterType<CollectiblesApi>().As<ICollectiblesApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<CollectiblesAlbumConfigApi>().As<ICollectiblesAlbumConfigApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<AceMiniGameApi>().As<IAceMiniGameApi>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<AceTooltipUrlResolver>().SingleInstance();
            builder.RegisterType<SlotoCardsSingleFlowLock>().SingleInstance();
            builder.RegisterType<AlbumScrollModelBuilder>().ExternallyOwned();
            // No lifetime is given, so Autofac's default applies and a new builder is created for
            // every resolution.
            builder.RegisterType<RewardCollectionModel.Builder>();

            builder.RegisterType<CollectiblesCommandBinder>().As<global::EventBus.Extensions.Commands.IEventBusCommandsBinder>().SingleInstance();
            // Registered both as IEventBusCommand and as its own type, so it can be resolved
            // either way.
            builder.RegisterType<CreateSlotoCardsCommand>().As<global::EventBus.Extensions.Commands.IEventBusCommand>().AsSelf();
            builder.RegisterType<CreateSlotoCardCommandProxy>();
            // Request command under source "SM.Shared.Collectibles" and name "GetPackagesInfo",
            // taking packages data and returning packages info.
            builder.RegisterCommand<SlotoCardsPackagesDto, SlotoCardsPackagesInfoDto, GetSlotoCardsPackageInfoCommand>(source: "SM.Shared.Collectibles", name: "GetPackagesInfo");

            builder.RegisterType<PuzzleCardViewContent>().ExternallyOwned();
        }

        /// <summary>
        /// True only when the Collectibles segment feature is on and the AceDisabled segment
        /// feature is off. It resolves IFeatureProvider from the given context on every call.
        /// </summary>
        private bool IsFeatureOn(IComponentContext ctx) {
            var fp = ctx.Resolve<IFeatureProvider>();
            return fp.IsSegmentIdEnabled(GameFeature.Collectibles) && !fp.IsSegmentIdEnabled(GameFeature.AceDisabled);
        }
    }
}
