/*
 * Registers the store bonus indicator for the top panel; the container does not dispose it.
 */
using Autofac;
using BRITEVEX.Arena.StoreBonus.Controller;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class StoreBonusModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<StoreBonusTopPanelIndicatorController>().ExternallyOwned();
        }
    }
}
