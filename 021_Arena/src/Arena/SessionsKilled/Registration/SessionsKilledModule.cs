/*
 * Wires the sessions-killed feature: a starter exposed only as IModuleStartable and not disposed
 * by the container, one ISessionsKilledService per "Authenticated" scope, and a controller that a
 * fresh resolve creates anew and that its resolver must dispose.
 */
using Autofac;
using BRITEVEX.AutofacExtensions;
using BRITEVEX.Arena.SessionsKilled.Controller;
using BRITEVEX.Arena.SessionsKilled.Service;
using BRITEVEX.Orchestrator.Registration;

namespace BRITEVEX.Arena.SessionsKilled.Registration
{
    public class SessionsKilledModule : IModuleBootstrapper
    {
        public void Register(ContainerBuilder builder)
        {
            builder.RegisterType<SessionsKilledFeatureStarter>().As<IModuleStartable>().ExternallyOwned();
            builder.RegisterType<SessionsKilledService>()
                .As<ISessionsKilledService>()
                .InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SessionsKilledController>().ExternallyOwned();
        }
    }
}
