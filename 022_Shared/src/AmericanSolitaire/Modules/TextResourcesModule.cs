/*
 * Registers the two text resource services with Autofac's default lifetime, so each resolve
 * creates a new instance.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.CommonViews.Init;
using BRITEVEX.Shared.TextResources;

namespace BRITEVEX.Shared.CompositionModules
{
    public class TextResourcesModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<CommonTextResources>().As<ICommonTextResources>();
            builder.RegisterType<CommonConfigTextResources>().As<ICommonConfigTextResources>();
        }
    }
}
