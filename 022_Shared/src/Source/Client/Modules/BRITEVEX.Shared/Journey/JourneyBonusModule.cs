/*
 * Registers both Journey controllers with Autofac as externally owned, so the container does not
 * dispose them.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Shared.Journey.Controller;

namespace BRITEVEX.Shared.Journey
{
    public class JourneyBonusModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<JourneyController>().ExternallyOwned().PropertiesAutowired();

            builder.RegisterType<JourneyMonitorController>().ExternallyOwned();
        }
    }
}
