/*
 * Registers the session tracking settings, parameters and service with Autofac.
 */
using Autofac;
using BRITEVEX.Shared.Analytics.SessionTracking;

namespace BRITEVEX.Shared.CompositionModules
{
    public class SessionTrackingModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // The later InstancePerMatchingLifetimeScope call replaces the SingleInstance
            // lifetime, so each "Authenticated" tagged scope gets its own instance of each of
            // these types.
            builder.RegisterType<SessionTrackingSettings>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SessionTrackingParameters>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
            builder.RegisterType<SessionTrackingService>().AsSelf().SingleInstance().InstancePerMatchingLifetimeScope("Authenticated");
        }
    }
}
