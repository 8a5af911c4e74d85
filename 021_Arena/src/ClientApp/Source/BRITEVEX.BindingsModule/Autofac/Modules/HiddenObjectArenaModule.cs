/*
 * Registers the hidden object bottom panel icon controller, which the container builds but never
 * disposes.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.Panels.Bottom.Icons;

namespace BRITEVEX.Arena.CompositionModules
{
    public class HiddenObjectArenaModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<HiddenObjectIconController>().ExternallyOwned();
        }
    }
}
