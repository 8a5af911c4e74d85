/*
 * Bootstrap hook that registers this module's services by delegating to
 * UnlockShinySetsScopeConfiguration.ConfigureModule.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.SlotoCardsV2.UnlockShinySets.Bootstrap
{
    public class UnlockShinySetsBootstrapper : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            UnlockShinySetsScopeConfiguration.ConfigureModule(builder);
        }
    }
}
