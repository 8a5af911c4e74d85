/*
 * Registers the challenges lobby icon controller with Autofac as externally owned, so the
 * container creates it but never disposes it.
 */
using Autofac;
using BRITEVEX.Arena.Panels.Bottom.Icons;
using BRITEVEX.AutofacExtensions;

namespace BRITEVEX.Arena.CompositionModules
{
    public class ChallengesArenaModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<ChallengesLobbyIconController>().ExternallyOwned();
        }
    }
}
