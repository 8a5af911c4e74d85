/*
 * Registers bottom-panel promotion controllers as ExternallyOwned, plus one PromoSettings per
 * Authenticated scope.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Promotion.Bottom;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.CompositionModules
{
    public class BottomPanelPromoModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<BottomPanelPromotionSharingController>().ExternallyOwned();
            builder.RegisterType<PromoSettings>().InstancePerMatchingLifetimeScope("Authenticated");
            // Both promotion controllers are also exposed as BottomPanelPromotionControllerBase,
            // so resolving an IEnumerable of that base yields one of each.
            builder.RegisterType<BonusPromotionController>().AsSelf().As<BottomPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<GiftPromotionController>().AsSelf().As<BottomPanelPromotionControllerBase>().ExternallyOwned();
            builder.RegisterType<FaceliftSpecialBonusTooltipsController>().ExternallyOwned();
        }
    }
}
