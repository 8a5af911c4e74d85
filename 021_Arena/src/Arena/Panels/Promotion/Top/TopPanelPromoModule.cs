/*
 * Registers with Autofac the top panel promotion controllers and the per-session state they use.
 * Each promotion controller is exposed both as its own type and as
 * TopPanelPromotionControllerBase. TopPanelAllPromotionsController gets a sharing controller
 * attached when it is activated. The controllers are externally owned, so the container never
 * disposes them. Settings, indication storage and the piggy mediator exist once per lifetime scope
 * tagged "Authenticated".
 */
using Autofac;
using BRITEVEX.Arena.Panels.Promotion.Storage;
using BRITEVEX.Arena.Panels.Promotion.Top;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Promotion.PiggyBank;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.CompositionModules
{
    public class TopPanelPromoModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            // OnActivated runs after construction and resolves a fresh
            // TopPanelPromotionSharingController from the same context, which works because that
            // type has no lifetime set and is registered below; removing that registration makes
            // this activation throw.
            builder.RegisterType<TopPanelAllPromotionsController>().ExternallyOwned()
                .OnActivated(args => args.Instance.AddController(args.Context.Resolve<TopPanelPromotionSharingController>()));

            builder.RegisterType<TopPanelPromotionSharingController>().ExternallyOwned();
            builder.RegisterType<PromoSettings>().InstancePerMatchingLifetimeScope("Authenticated");

            // Six types share TopPanelPromotionControllerBase, so resolving IEnumerable of it
            // yields all six, while resolving a single base instance gives the last registered,
            // LevelRushPromotionController.
            builder.RegisterType<RemotePromotionsController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<LevelPromotionController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<PiggyPromotionController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<SRPromotionController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<SalePromotionController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<LevelRushPromotionController>().AsSelf().As<TopPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<IndicationSelectorsStorage>().As<IIndicationSelectorsStorage>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<PiggyPromoUiMediator>().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<LevelRushStateSettings>().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
