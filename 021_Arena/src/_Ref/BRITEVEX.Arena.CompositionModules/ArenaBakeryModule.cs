/*
 * Registers the bakery arena icon holder controller with Autofac as externally owned, so the
 * container builds it but leaves disposal to whoever resolves it.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class ArenaBakeryModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<BakeryArenaIconHolderController>().ExternallyOwned();
        }
    }
}
