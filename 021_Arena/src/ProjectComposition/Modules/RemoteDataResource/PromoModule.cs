/*
 * Registers both promotion panel controllers as new, externally owned instances per resolution, so
 * the container never disposes them, and promo settings once per authenticated scope.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Promotion;
using BRITEVEX.Shared.Settings;

namespace BRITEVEX.Arena.CompositionModules
{
    public class PromoModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            builder.RegisterType<TopPanelPromotionController>().ExternallyOwned();
            builder.RegisterType<BottomPanelPromotionController>().ExternallyOwned();
            builder.RegisterType<PromoSettings>().InstancePerMatchingLifetimeScope(BRITEVEX.Shared.Env.LifetimeScope.Authenticated);
        }
    }
}
