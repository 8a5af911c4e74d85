/*
 * Registers the feature starter under IFeatureModuleStartable and the bootstrapper under its own
 * type; the starter's base class is generic over that bootstrapper.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.ShinyWand.Registration
{
    public class ShinyWandModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<ShinyWandFeatureStarter>().As<IFeatureModuleStartable>();

            builder.RegisterType<ShinyWandBootstrapper>();
        }
    }
}
